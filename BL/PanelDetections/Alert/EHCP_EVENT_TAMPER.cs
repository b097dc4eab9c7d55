/*
 * Declares a serializable tamper event model that extends EHCP_EVENT_MESSAGE with four values: a
 * device identifier, a radio reading, a sequence number and the full source message. Each value
 * sits in a private field behind a property that stores and returns it unchanged, and attributes
 * map each one to a column and an SQL type. No member depends on another, so the properties may be
 * set in any order.
 */
using System;
using WeR.Infrastructure.Attributes;
using WeR.Infrastructure.Interfaces.AdlEventModel;

namespace BL.PanelDetections.Alert
{
    /// <summary>
    /// Unlike the supervision-loss model, this declaration sets no default category code or quick
    /// description.
    /// </summary>
    [Serializable]
    [AdlModelClass(
       "EHCP_EVENT_TAMPER",
       ParentClass = typeof(EHCP_EVENT_MESSAGE),
       GenerateInterface = true,
       GenerateOrmClass = false,
       GenerateServiceClasses = false,
       GenerateSerializables = false,
       GenerateValueObjects = false
    )]
    [ModelClassCategory(Category = ModelClassCategory.MessageClasses)]
    [ModelClassTag(Tag = ModelClassTag.AdlEvent)]
    [ModelClassTag(Tag = ModelClassTag.ModelClass)]
    public class EHCP_EVENT_TAMPER : EHCP_EVENT_MESSAGE, IEHCP_EVENT_TAMPER
    {
        /// <summary>
        /// Starts at 0 until set. The Int32 type cannot hold the NULL default named in the
        /// metadata, so 0 is what an unset identifier reads as.
        /// </summary>
        private Int32                _tamperIdentification;
        [BlSecurityData(KindData = ADLResources.SecureKindDataEnum.Attribute)]
        [AdlMdAttribute(Name = "tamperIdentification", ColumnName = "tamper_identification", InnerName = "tamperIdentification", AllowableValues = "", DefaultValue = "NULL", Description = "Identificativo dispositivo", IsAssociation = false, IsClassCodeElement = false, IsCalculated = false, IsNotInCloning = false, IsPrimaryKey = false, IsReadOnly = false, IsRequired = false, IsSelectable = false, IsUnique = false, IsVirtual = false, MaxLength = 0, ModelClass = "EHCP_EVENT_TAMPER", ModelClassField = "", ModelClassFieldType = "", SqlColumnType = "INT (32)")]
        [AdlMdRelationship(FieldTablePath = "#BL.EHCP_EVENT_TAMPER.tamperIdentification")]
        public Int32                tamperIdentification
        {
            get
            {
                return _tamperIdentification;
            }
            set
            {
                _tamperIdentification = value;
            }
        }
        /// <summary>
        /// Uses the same column name and type as the supervision-loss model's field, but is
        /// declared separately here because EHCP_EVENT_TAMPER does not derive from that class.
        /// </summary>
        private Int32                _rssRadioPercentage;
        [BlSecurityData(KindData = ADLResources.SecureKindDataEnum.Attribute)]
        [AdlMdAttribute(Name = "rssRadioPercentage", ColumnName = "rss_radio_percentage", InnerName = "rssRadioPercentage", AllowableValues = "", DefaultValue = "NULL", Description = "Percentuale RSS radio", IsAssociation = false, IsClassCodeElement = false, IsCalculated = false, IsNotInCloning = false, IsPrimaryKey = false, IsReadOnly = false, IsRequired = false, IsSelectable = false, IsUnique = false, IsVirtual = false, MaxLength = 0, ModelClass = "EHCP_EVENT_TAMPER", ModelClassField = "", ModelClassFieldType = "", SqlColumnType = "INT (32)")]
        [AdlMdRelationship(FieldTablePath = "#BL.EHCP_EVENT_TAMPER.rssRadioPercentage")]
        public Int32                rssRadioPercentage
        {
            get
            {
                return _rssRadioPercentage;
            }
            set
            {
                _rssRadioPercentage = value;
            }
        }
        /// <summary>
        /// Int64 rather than Int32, which matches the BIGINT (64) column; for example, 3000000000
        /// fits here but would overflow an Int32 field.
        /// </summary>
        private Int64                _sequence;
        [BlSecurityData(KindData = ADLResources.SecureKindDataEnum.Attribute)]
        [AdlMdAttribute(Name = "sequence", ColumnName = "sequence", InnerName = "sequence", AllowableValues = "", DefaultValue = "NULL", Description = "Sequenza", IsAssociation = false, IsClassCodeElement = false, IsCalculated = false, IsNotInCloning = false, IsPrimaryKey = false, IsReadOnly = false, IsRequired = false, IsSelectable = false, IsUnique = false, IsVirtual = false, MaxLength = 0, ModelClass = "EHCP_EVENT_TAMPER", ModelClassField = "", ModelClassFieldType = "", SqlColumnType = "BIGINT (64)")]
        [AdlMdRelationship(FieldTablePath = "#BL.EHCP_EVENT_TAMPER.sequence")]
        public Int64                sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                _sequence = value;
            }
        }
        /// <summary>
        /// Reference type, so unlike the numeric fields it starts as null when it is never set.
        /// </summary>
        private String               _originalMessage;
        [BlSecurityData(KindData = ADLResources.SecureKindDataEnum.Attribute)]
        [AdlMdAttribute(Name = "originalMessage", ColumnName = "original_message", InnerName = "originalMessage", AllowableValues = "", DefaultValue = "NULL", Description = "Messaggio completo", IsAssociation = false, IsClassCodeElement = false, IsCalculated = false, IsNotInCloning = false, IsPrimaryKey = false, IsReadOnly = false, IsRequired = false, IsSelectable = false, IsUnique = false, IsVirtual = false, MaxLength = 0, ModelClass = "EHCP_EVENT_TAMPER", ModelClassField = "", ModelClassFieldType = "", SqlColumnType = "VARCHAR (255)")]
        [AdlMdRelationship(FieldTablePath = "#BL.EHCP_EVENT_TAMPER.originalMessage")]
        public String               originalMessage
        {
            get
            {
                return _originalMessage;
            }
            set
            {
                // Stores the reference as given, null included. The setter does not check it
                // against the VARCHAR (255) column length, so a longer string is kept in memory as
                // it is.
                _originalMessage = value;
            }
        }
        /// <summary>
        /// Leaves every field at its type default (0, 0, 0, null), and callers then fill the
        /// properties one by one.
        /// </summary>
        public EHCP_EVENT_TAMPER() { }
    }
}
