namespace KiltaMobiili.BLL
{
    /// <summary>
    /// Indicates which view to show when there are not event items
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
        Error,
        /// <summary>
        /// The names below are other names of the states above, so EmptyViewTemplateSelector
        /// (Loading, Empty, Error) picks a template for each.
        /// </summary>
        Empty = NothingFound,
        NoRows = NothingFound,
        OnlyInformation = NothingFound,
        NoData = Error
    }
}
