/*
 * Abstract base for one survey item. It holds the database id and label that every kind of item
 * shares. Each subclass renders itself into a Web Forms table, moves or deletes itself, and
 * reports its SurveyItemType. Render implementations get their control IDs from GetControlID.
 */
using System;
using System.Runtime.Serialization;
using System.Web.UI.WebControls;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public abstract class SurveyItemBase
    {
        #region Declarations

        protected int _dataBaseID;
        protected string _label;
        #endregion

        #region Constructors

        public SurveyItemBase(int dataBaseID, string label)
        {
            _dataBaseID = dataBaseID;
            _label = label;
        }
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public int DataBaseID
        {
            get { return _dataBaseID; }
            set { _dataBaseID = value; }
        }

        [DataMember(IsRequired = true)]
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        #endregion

        #region Public Methods

        public abstract void Render(Table table, ref int controlID, bool setDefaultValue);

        public abstract void Delete();

        public abstract void MoveUp();

        public abstract void MoveDown();

        public abstract SurveyItemType Type { get; set; }

        #endregion
        #region Internal Methods

        /// <summary>
        /// Post-increments the caller's counter through ref, so successive calls in one render give
        /// unique IDs: with controlID 3 this returns "FenvaLio3" and leaves the counter at 4.
        /// </summary>
        internal string GetControlID(ref int controlID)
        {
            return String.Format("FenvaLio{0}", controlID++);
        }
        #endregion
    }
}
