using System;
using WeR.Infrastructure.Interfaces.TempToken;

namespace BL.Settings.TempToken
{
    /// <summary>
    /// A PIN code; its type makes TempTokenHandler give it digits.
    /// </summary>
    public class NumericPinCodeTempToken : INumericPinCodeTempToken
    {
        public string Token { get; set; }
        public DateTime IssueTime { get; set; }
        public TempTokenTypeEnum TempTokenType => TempTokenTypeEnum.RegisterPhonePinCode;
    }
}
