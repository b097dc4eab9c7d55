/*
 * Defines a serializable exception for a bad argument. It carries the argument's name, the kind of
 * error (length, value or format), and the current and required values as strings. The four extra
 * properties survive binary serialization: GetObjectData writes them under fixed keys after the
 * base data, and the protected constructor reads the same keys back. The key names in both places
 * must therefore stay identical.
 */
using System;
using System.Runtime.Serialization;

namespace LORRITOR.Bumblebee.Common.Exceptions
{
    [Serializable]
    public class EcopArgumentException : ApplicationException
    {
        public string Name { get; set; }
        public ArgumentErrorType ErrorType { get; set; }
        public string CurrentValue { get; set; }
        public string RequiredValue { get; set; }

        public enum ArgumentErrorType
        {
            Length,
            Value,
            Format
        }
        
        public EcopArgumentException()
        {
        }

        public EcopArgumentException(string message) : base(message)
        {
        }

        public EcopArgumentException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected EcopArgumentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null) return;

            this.Name = info.GetString("Name");
            // The enum is read back as an Int32, so its numeric values must stay the same on the
            // writing and reading sides.
            this.ErrorType = (ArgumentErrorType) info.GetInt32("ErrorType");
            this.CurrentValue = info.GetString("CurrentValue");
            this.RequiredValue = info.GetString("RequiredValue");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            if(info == null) return;

            info.AddValue("Name", this.Name);
            info.AddValue("ErrorType", this.ErrorType);
            info.AddValue("CurrentValue", this.CurrentValue);
            info.AddValue("RequiredValue", this.RequiredValue);
        }
    }
}
