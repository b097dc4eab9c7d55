/*
 * Creates temporary tokens of a requested type. The token object comes from the IoC container, its
 * string value is chosen by the type that the resolved instance reports, and its issue time is the
 * database's UTC time. Password reset and any unlisted type get a new GUID string, while phone
 * registration gets a numeric PIN of the requested length. Each try/catch only rethrows, so
 * exceptions reach the caller unchanged.
 */
namespace BL.Settings.TempToken
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.ExecutionTime;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.HandleLogException;
    using LORRITOR.Core.Contracts.Attributes.Pso.Aop.Aspects.Logging.Parameters;
    using WeR.Infrastructure.Infrastructure.Ioc;
    using WeR.Infrastructure.Interfaces.Helpers;
    using WeR.Infrastructure.Interfaces.TempToken;

    public class TempTokenHandler : ITempTokenHandler
    {
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;

        public TempTokenHandler(IDateTimeProviderDataAccess dateTimeProviderDataAccess)
        {
            this._dateTimeProviderDataAccess = dateTimeProviderDataAccess;
        }

        /// <summary>
        /// PIN length used when the parameters ask for a length of zero or less.
        /// </summary>
        private const Int32 PinCodeLengthDefault = 6;

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        public TToken CreateTempToken<TToken>(TempTokenCreationParametersDto parametersDto) where TToken : ITempToken
        {
            try
            {
                var tempToken = IocManager.Instance.Resolve<TToken>();
                // TempTokenType is read from the newly resolved instance, so the TToken
                // implementation, not parametersDto, decides which generator runs.
                tempToken.Token = this.GetNewToken(tempToken.TempTokenType, parametersDto);
                // The issue time is taken from the database clock, not the local machine's clock.
                tempToken.IssueTime = this._dateTimeProviderDataAccess.GetDbUtcTime();
                return tempToken;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        private String GetNewToken(TempTokenTypeEnum tempTokenType, TempTokenCreationParametersDto parametersDto)
        {
            try
            {
                // Only ResetPassword and RegisterPhonePinCode have their own generators; every
                // other enum value falls through to the default.
                switch (tempTokenType)
                {
                    case TempTokenTypeEnum.ResetPassword:
                        return this.GetNewTokenResetPassword(parametersDto);
                    case TempTokenTypeEnum.RegisterPhonePinCode:
                        return this.GetNewTokenRegisterPhonePinCode(parametersDto);
                    default:
                        return this.GetNewTokenDefault(parametersDto);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        private String GetNewTokenResetPassword(TempTokenCreationParametersDto parametersDto)
        {
            try
            {
                Guid guid = Guid.NewGuid();
                // Guid.ToString() returns the hyphenated 36-character form.
                return guid.ToString();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        private String GetNewTokenRegisterPhonePinCode(TempTokenCreationParametersDto parametersDto)
        {
            try
            {
                Int32 length = parametersDto.Length;

                // For example, Length 4 yields four digits, while 0 or -3 yields six.
                if (length <= 0)
                {
                    length = PinCodeLengthDefault;
                }

                const string valid = "0123456789";
                StringBuilder sb = new StringBuilder();

                for (int i = 0; i < length; i++)
                {
                    // The upper bound of GetInt32 is exclusive, so indexes run from 0 to 9 and
                    // each digit is drawn independently; leading zeros are kept because the result
                    // is a string.
                    char c = valid[RandomNumberGenerator.GetInt32(0, valid.Length)];
                    sb.Append(c);
                }

                return sb.ToString();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [LoggingConsiderExecutionTime]
        [LogTaxHandleException]
        [LogTaxParameter]
        private String GetNewTokenDefault(TempTokenCreationParametersDto parametersDto)
        {
            try
            {
                // Uses the same GUID string format as the password reset token.
                Guid guid = Guid.NewGuid();
                return guid.ToString();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

    }
}
