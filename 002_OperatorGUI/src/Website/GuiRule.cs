/*
 * Wraps rule shared data for display. Two rules count as equal when their database IDs match,
 * rules sort by name, and ToString returns the name. UpdateSharedData and the SharedData setter
 * both replace the wrapped data, so ID and Name always reflect the latest assignment.
 */
using System;

using FenvaLio.SightMax.Website;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
    internal class GuiRule : IEquatable<GuiRule>, IComparable<GuiRule>
    {
        private RuleSharedData _sharedData;

        internal GuiRule(RuleSharedData data)
        {
            _sharedData = data;
        }

        internal void UpdateSharedData(RuleSharedData data)
        {
            _sharedData = data;
        }

        /// <summary>
        /// Compares only database IDs, so two rules with different names but the same ID are equal.
        /// </summary>
        public bool Equals(GuiRule other)
        {
            return ID == other.ID;
        }

        /// <summary>
        /// Uses string.CompareTo, which orders names by the current culture and is case-aware.
        /// </summary>
        public int CompareTo(GuiRule other)
        {
            return Name.CompareTo(other.Name);
        }

        internal string Name
        {
            get
            {
                return _sharedData.RuleName;
            }
        }

        internal int ID
        {
            get
            {
                return _sharedData.DatabaseID;
            }
        }

        internal RuleSharedData SharedData
        {
            get
            {
                return _sharedData;
            }

            set
            {
                _sharedData = value;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
