using System.Collections.Generic;
using System.Linq;
using WeR.Infrastructure.Entites.ConfigFileGeneration;

namespace WeR.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A panel's settings, at most one per field, in the order they were first added.
    /// </summary>
    public class AdlConfigFileDataPanelData : List<AdlConfigFileDataPanelDataItem>
    {
        /// <returns>the file text of the field, or defaultValue when the field is not held</returns>
        public string GetValueForConfigFile(AdlConfigFileFieldIdsEnum fieldId, string defaultValue)
        {
            var item = this.FirstOrDefault(o => o.FieldId == fieldId);
            return item == null ? defaultValue : item.FieldValueForConfigFileCreation;
        }

        public bool IsExistsById(AdlConfigFileFieldIdsEnum fieldId)
        {
            return this.Any(o => o.FieldId == fieldId);
        }

        /// <summary>
        /// Sets the field's values; a field not held yet is added at the end.
        /// </summary>
        public void AddOrUpdate(AdlConfigFileFieldIdsEnum fieldId, string fieldValue, string fieldValueForConfigFileCreation)
        {
            var item = this.FirstOrDefault(o => o.FieldId == fieldId);
            if (item == null)
            {
                item = new AdlConfigFileDataPanelDataItem { FieldId = fieldId };
                Add(item);
            }

            item.FieldValue = fieldValue;
            item.FieldValueForConfigFileCreation = fieldValueForConfigFileCreation;
        }

        /// <summary>
        /// Adds or updates every field of the source; a null source adds nothing.
        /// </summary>
        public void AddFromSourceRangeIfNotNull(AdlConfigFileDataPanelData source)
        {
            if (source == null)
            {
                return;
            }

            foreach (var item in source)
            {
                AddOrUpdate(item.FieldId, item.FieldValue, item.FieldValueForConfigFileCreation);
            }
        }
    }
}
