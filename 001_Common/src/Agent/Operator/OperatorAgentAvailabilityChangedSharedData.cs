/*
 * Carries an operator's database ID and new availability as a WCF data contract, so a change in
 * availability can be sent between services. Both values are fixed by the constructor and read
 * through properties with private setters.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenvaLio.SightMax.Agent.Operator
{
	/// <summary>
	/// An instance of this class will be shared by WCF when announcing the changing
	/// state of an Operator
	/// </summary>
	[DataContract(Namespace = "FenvaLio.SightMax.Agent.Operator")]
	[System.Serializable]
	public class OperatorAgentAvailabilityChangedSharedData : IExtensibleDataObject
	{
		private int _dataBaseID;
		private OperatorAgentAvailability _newAvailability;
		public OperatorAgentAvailabilityChangedSharedData( int dataBaseID, OperatorAgentAvailability newAvailability )
		{
			_dataBaseID = dataBaseID;
			_newAvailability = newAvailability;
		}
		/// <summary>
		/// Leaves the ID at 0 and the availability at its enum's zero value; the data contract
		/// serializer fills both through the private setters.
		/// </summary>
		public OperatorAgentAvailabilityChangedSharedData() { } 
		[DataMember( IsRequired = true )]
		public int DataBaseID
		{
			get { return _dataBaseID; }
			private set { _dataBaseID = value; }
		}

		[DataMember( IsRequired = true )]
		public OperatorAgentAvailability NewAvailability
		{
			get { return _newAvailability; }
			private set { _newAvailability = value; }
		}

		/// <summary>
		/// Keeps members a newer contract version sends but this type doesn't declare, so they
		/// survive a round trip; it is excluded from binary serialization and hidden from
		/// designers.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[field: System.NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
