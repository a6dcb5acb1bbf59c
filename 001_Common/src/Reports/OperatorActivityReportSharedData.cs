/*
 * Holds one operator's report row: three counts and a chat percentage, sortable by a parameter
 * taken from the parent collection at construction. CompareTo orders rows by the chosen field, and
 * falls back to the operator name for any other parameter value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Reports
{
    /// <summary>
    /// Summary statistics for one operator: the data of a row of the operator activity report.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Reports")]
    public class OperatorActivityReportSharedData : IComparable<OperatorActivityReportSharedData>, IExtensibleDataObject
    {
        public OperatorActivityReportSharedData(int operatorDataBaseID, string operatorName,
            OperatorActivityReportSharedDataCollection parent)
        {
            OperatorDataBaseID = operatorDataBaseID;
            OperatorName = operatorName;
            // The parameter is copied, not linked: a later change to the collection's
            // SortingParameter does not reach this row unless SortParameter is set again. parent
            // must not be null.
            SortParameter = parent.SortingParameter;
        }

        [DataMember]
        public OperatorReportSortingParameters SortParameter { get; internal set; }

        [DataMember(IsRequired = true)]
        public int OperatorDataBaseID { get; private set; }

        [DataMember(IsRequired = true)]
        public string OperatorName { get; set; }

        [DataMember(IsRequired = true)]
        public int AcceptedChats { get; set; }

        [DataMember(IsRequired = true)]
        public int InvitedChats { get; set; }

        [DataMember(IsRequired = true)]
        public int IMsInitiated { get; set; }

        [DataMember(IsRequired = true)]
        public double PercentageChats { get; set; }

        /// <summary>
        /// Ascending by the selected field; for example, with TotalChatsAccepted, a row with 3
        /// accepted compared to one with 5 returns a negative value. A tie on that field returns 0
        /// and does not fall through to the name. other must not be null.
        /// </summary>
        public int CompareTo(OperatorActivityReportSharedData other)
        {
            switch (SortParameter)
            {
                case OperatorReportSortingParameters.TotalChatsAccepted:
                    return AcceptedChats.CompareTo(other.AcceptedChats);
                case OperatorReportSortingParameters.TotalChatsInvited:
                    return InvitedChats.CompareTo(other.InvitedChats);
                case OperatorReportSortingParameters.TotalIMsInitiated:
                    return IMsInitiated.CompareTo(other.IMsInitiated);
                case OperatorReportSortingParameters.PercentageOfChats:
                    return PercentageChats.CompareTo(other.PercentageChats);
            }
            // Reached for any other SortParameter value. string.Compare uses the current culture
            // and orders a null name before any other.
            return string.Compare(OperatorName, other.OperatorName);
        }

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
