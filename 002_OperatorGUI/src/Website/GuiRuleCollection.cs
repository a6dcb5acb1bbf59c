using System.Collections.Generic;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
    /// <summary>
    /// The account's rules; rules are equal when their IDs are.
    /// </summary>
    internal class GuiRuleCollection : List<GuiRule>
    {
        internal void Remove(int id)
        {
            RemoveAll(delegate(GuiRule rule) { return rule.ID == id; });
        }
    }
}
