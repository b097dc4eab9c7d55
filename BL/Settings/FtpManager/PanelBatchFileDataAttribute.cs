/*
 * Holds one batch-file panel command argument: an enum code, its string value and the Guid of the
 * command argument. Each property simply reads or writes its backing field, with no validation or
 * side effects.
 */
using System;
using WeR.Infrastructure.Attributes;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Interfaces.Panel;

namespace BL.Settings.FtpManager
{
    /// <summary>
    /// Атрибут - ссылка на PanelBatchFileData
    /// </summary>
    [OmitConstructor]
    public class PanelBatchFileDataAttribute : IPanelBatchFileDataAttribute
    {
        #region Поля и свойства

        BatchFilePanelCommandArgumentCodesEnum _key;
        /// <summary>
        /// Код
        /// </summary>
        public BatchFilePanelCommandArgumentCodesEnum Key { get => _key; set => _key = value; }

        /// <summary>
        /// Stays null until set, and the setter accepts any string, including null or empty.
        /// </summary>
        string _value;
        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get => _value; set => _value = value; }

        /// <summary>
        /// Stays Guid.Empty until set.
        /// </summary>
        Guid _argumentGuid;
        /// <summary>
        /// Guid
        /// </summary>
        public Guid CommandArgumentGuid { get => _argumentGuid; set => _argumentGuid = value; }

        #endregion
    }
}
