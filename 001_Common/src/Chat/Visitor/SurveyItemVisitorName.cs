using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;

using System.Runtime.Serialization;
// some metnods and client.exe define Type, can only use one or
// must fully qualify System.Type
using Type = System.Type;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// VisitorName inherits from the textbox rather than from the
    /// base survey item because the visitor populates it when he enters
    /// the web page.  In addition, the operator can not see the underlying
    /// question of "What is your name?" because he is only provided with the 
    /// visitor's name.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemVisitorName : SurveyItemTextBox
	{
		SurveyItemCollection _parent;
		SurveyItemType _type;
        
		/// <summary>
		/// Only the parent is kept here, for Delete; everything else goes to the text box base.
		/// </summary>
		public SurveyItemVisitorName(SurveyItemCollection parent, int dataBaseID, string label, string value, bool isRequired, string toolTip)
            : base(parent, dataBaseID, label, value, isRequired, toolTip)
		{
            _parent = parent;
		}

		/// <summary>
		/// Removes this item from the collection given to the constructor.
		/// </summary>
		public override void Delete()
		{
            _parent.Remove(this);
		}

		public override void MoveDown()
		{
			base.MoveDown ();
		}

		public override void MoveUp()
		{
			base.MoveUp ();
		}

        /// <summary>
        /// The getter always returns VisitorName whatever value is assigned. The setter lets the
        /// serializer set the member, but the stored value is not read back here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public override SurveyItemType Type
		{
			get
			{
				return SurveyItemType.VisitorName;
			}
			set
			{
				_type = value;
			}
		}
    }
}
