namespace KiltaMobiili.BLL
{
    /// <summary>
    /// Indicates which view to show when there are not event items
    /// </summary>
    public enum EmptyViewTemplateState
    {
        Loading,
        NothingFound,
        Error
    }
}
