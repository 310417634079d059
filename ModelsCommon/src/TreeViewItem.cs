namespace Models.Common
{
    public enum TreeViewItem
    {

    }
}
