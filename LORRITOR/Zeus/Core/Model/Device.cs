/*
 * Device entity with BaseModel timestamps, length-limited text fields, a required type link
 * through TypeId, attribute and child-device lists, and panel identifiers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LORRITOR.Zeus.Core.Model
{
    public class Device : BaseModel
    {
        [Key]
        public int Id { get; set; }

        public int? PanelId { get; set; }

        [MaxLength(100)]
        public string Name { get; set; }

        [MaxLength(30)]
        public string SerialNumber { get; set; }

        [MaxLength(50)]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Binds this navigation property to the TypeId column below.
        /// </summary>
        [ForeignKey("TypeId")]
        public virtual DeviceType DeviceType { get; set; }

        public int TypeId { get; set; }

        public virtual List<Attribute> Attributes { get; set; }

        /// <summary>
        /// Self-referencing list, so devices can nest under other devices.
        /// </summary>
        public virtual List<Device> Devices { get; set; }

        public int PanelDeviceId { get; set; }
    }
}
