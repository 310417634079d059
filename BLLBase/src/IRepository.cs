namespace BLL.Base
{
    /// <summary>
    /// Marks a repository of the model TModel keyed by TKey. The repositories give different
    /// sets of GetAll/GetById/Add/Edit/Delete forms, so the interface itself requires none.
    /// </summary>
    public interface IRepository<TModel, TKey>
    {
    }
}
