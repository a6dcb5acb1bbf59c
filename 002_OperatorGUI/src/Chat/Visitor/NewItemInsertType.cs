namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
    /// <summary>Where a new survey item goes in the survey's item list.</summary>
    public enum NewItemInsertType
    {
        Top,
        Bottom,
        AboveSelected,
        AddChild
    }
}
