/*
 * Declares a serializable supervision-loss event model that extends EHCP_EVENT_MESSAGE with one
 * radio reading. The class holds no logic: its attributes carry the metadata, such as the category
 * code, the default description and the column mapping. The single property only stores and
 * returns its value.
 */
using System;
using WeR.Infrastructure.Attributes;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    [Serializable]
    [AdlModelClass(
       "EHCP_EVENT_SUPERVISION_LOSS",
       ParentClass = typeof(EHCP_EVENT_MESSAGE),
       DefaultCategoryCode = "FATALARM",
       DefaultQuickDescription = "Perdita supervisione Centralina",
       GenerateInterface = true,
       GenerateOrmClass = false,
       GenerateServiceClasses = false,
       GenerateSerializables = false,
       GenerateValueObjects = false
    )]
    [ModelClassCategory(Category = ModelClassCategory.MessageClasses)]
    [ModelClassTag(Tag = ModelClassTag.AdlEvent)]
    [ModelClassTag(Tag = ModelClassTag.ModelClass)]
    public class EHCP_EVENT_SUPERVISION_LOSS : EHCP_EVENT_MESSAGE,  IEHCP_EVENT_SUPERVISION_LOSS
    {
        /// <summary>
        /// Backing field for rssRadioPercentage. As a non-nullable Int32 it starts at 0, so an
        /// event whose reading was never set reports 0 even though the metadata declares NULL as
        /// the default.
        /// </summary>
        private Int32                _rssRadioPercentage;
        [BlSecurityData(KindData = ADLResources.SecureKindDataEnum.Attribute)]
        [AdlMdAttribute(Name = "rssRadioPercentage", ColumnName = "rss_radio_percentage", InnerName = "rssRadioPercentage", AllowableValues = "", DefaultValue = "NULL", Description = "Percentuale RSS radio", IsAssociation = false, IsClassCodeElement = false, IsCalculated = false, IsNotInCloning = false, IsPrimaryKey = false, IsReadOnly = false, IsRequired = false, IsSelectable = false, IsUnique = false, IsVirtual = false, MaxLength = 0, ModelClass = "EHCP_EVENT_SUPERVISION_LOSS", ModelClassField = "", ModelClassFieldType = "", SqlColumnType = "INT (32)")]
        [AdlMdRelationship(FieldTablePath = "#BL.EHCP_EVENT_SUPERVISION_LOSS.rssRadioPercentage")]
        public Int32                rssRadioPercentage
        {
            get
            {
                return _rssRadioPercentage;
            }
            set
            {
                // Stores any Int32 unchanged; nothing here limits it to 0..100, so any range check
                // belongs to the code that fills the event.
                _rssRadioPercentage = value;
            }
        }
        public EHCP_EVENT_SUPERVISION_LOSS() { }
    }
}
