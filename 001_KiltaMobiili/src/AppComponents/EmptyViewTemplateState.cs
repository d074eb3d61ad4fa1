namespace KiltaMobiili.AppComponents
{
    /// <summary>
    /// State of the empty view template
    /// </summary>
    public enum EmptyViewTemplateState
    {
        /// <summary>
        /// Empty page with spinner while data is being fetched.
        /// </summary>
        Loading,
        /// <summary>
        /// Empty page with appropriate text, if the data fetched is empty.
        /// </summary>
        NothingFound,
        /// <summary>
        /// Empty page with appropriate text, if something went wrong during data fetch.
        /// </summary>
        Error
    }

}
