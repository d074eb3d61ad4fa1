/*
 * Gives icon glyphs readable names as string constants, so a label can show an icon by using one
 * as its text. Each value is a single UTF-16 character (Length 1) from the Unicode Private Use
 * Area, which has no standard picture. The named glyph appears only when the text is drawn in a
 * font that maps that code point; other fonts show something else.
 */
namespace KiltaMobiili.Content
{
    public static class Icons
    {
        /// <summary>
        /// Being const, these strings are copied at compile time into each assembly that uses them,
        /// so a changed value reaches another assembly only after it is rebuilt.
        /// </summary>
        public const string ChevronCircleRight = "\uF138";
        public const string Exclamation = "\uF12A";
        public const string Book = "\uF02D";
        public const string AddressCard = "\uF2BB";
        public const string Newspaper = "\uF1EA";
        public const string CalendarAlt = "\uF073";
        public const string CalendarEdit = "\uF333";
        public const string CheckDouble = "\uF560";
        /// <summary>
        /// This plain chevron differs from ChevronCircleRight above. Similar pairs such as Folder
        /// and Folders, or Share and ShareAlt, likewise hold different code points.
        /// </summary>
        public const string ChevronRight = "\uF054";
        public const string Bullhorn = "\uF0A1";
        public const string Phone = "\uF095";
        public const string Comment = "\uF075";
        public const string Folders = "\uF660";
        public const string PiggyBank = "\uF4D3";
        public const string Giftcard = "\uF663";
        public const string Envelope = "\uF0E0";
        public const string Share = "\uF14D";
        public const string HandReceiving = "\uF47C";
        public const string Clock = "\uF017";
        public const string LocationArrow = "\uF124";
        public const string MapMarkerAlt = "\uF3C5";
        public const string Building = "\uF1AD";
        public const string AlignLeft = "\uF036";
        public const string Trophy = "\uF091";
        public const string User = "\uF007";
        public const string UserCircle = "\uF2BD";
        public const string Folder = "\uF07B";
        public const string FileAlt = "\uF15C";
        public const string Fire = "\uF06D";
        public const string PlusSquare = "\uF0FE";
        public const string FacebookSquare = "\uF082";
        public const string TwitterSquare = "\uF081";
        public const string Instagram = "\uF16D";
        public const string ArrowCircleRight = "\uF0A9";
        public const string ExternalLinkAlt = "\uF35D";
        public const string CreditCard = "\uF09D";
        public const string Heart = "\uF004";
        public const string HomeLg = "\uF80B";
        public const string Flag = "\uF024";
        public const string MobileAlt = "\uF3CD";
        public const string Globe = "\uF0AC";
        public const string Users = "\uF0C0";
        public const string UserPlus = "\uF234";
        public const string ThumbsUp = "\uF164";
        public const string Tv = "\uF26C";
        public const string ExclamationTriangle = "\uF071";
        public const string QuestionCircle = "\uF059";
        public const string LifeRing = "\uF1CD";
        public const string Stickynote = "\uF249";
        public const string ExchangeAlt = "\uF362";
        public const string InfoCircle = "\uF05A";
        public const string Paste = "\uF0EA";
        public const string GlobeAmericas = "\uF57D";
        public const string SignOutAlt = "\uF2F5";
        public const string Industry = "\uF275";
        public const string BoxOpen = "\uF49E";
        public const string PlusCircle = "\uF055";
        public const string Trash = "\uF1F8";
        public const string Link = "\uF0C1";
        public const string AddressBook = "\uF2B9";
        public const string CommentAltLines = "\uF4A6";
        /// <summary>
        /// Every constant here has its own code point. The compiler does not check this, so compare
        /// a new value against the list before adding it.
        /// </summary>
        public const string ShareAlt = "\uF1E0";
    }
}
