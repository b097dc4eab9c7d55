/*
 * Shared base for entities, holding creation, modification and nullable deletion timestamps.
 */
using System;

namespace LORRITOR.Zeus.Core.Model
{
    public class BaseModel
    {
        public DateTime CreateDate { get; set; }

        public DateTime ModifyDate { get; set; }

        public DateTime? DeleteDate { get; set; }

        public BaseModel()
        {
            // Both stamps use local time, not UTC.
            CreateDate = DateTime.Now;
            ModifyDate = DateTime.Now;
        }
    }
}
