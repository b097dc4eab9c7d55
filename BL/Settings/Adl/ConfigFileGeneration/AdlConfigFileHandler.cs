/*
 * Builds ADL configuration files from account rules, uploads them over FTP, and tells a panel to
 * fetch them. InitConfigFile resolves the account's rules, builds a complete file, uploads it and
 * returns its name. InitConfigFileForBatch builds a batch file, prefixes its name with the batch
 * identifier, uploads it and then sends the panel commands. SendFtpCommandsForRsu maps an RSU file
 * type to a download type and reaches the same two-step command sequence: configure the panel's
 * FTP connection, then request the download. FTP server settings are loaded from a configuration
 * loader on each send.
 */
using System.IO;
using System.Text;
using LORRITOR.Zeus.Core.Model.Ioc;
using WeR.Infrastructure.Entites.ADL;
using WeR.Infrastructure.Enums;
using WeR.Infrastructure.Infrastructure.Ioc;
using WeR.Infrastructure.Interfaces.ConfigurationFileCreation;
using WeR.Infrastructure.Interfaces.Policies.Adl.Rules;
using WeR.Infrastructure.Interfaces.Api;
using WeR.Infrastructure.Interfaces.Panel;
using WeR.Infrastructure.Utilities.Ftp;
using WeR.Infrastructure.Enums.AdlEventModel;
using AdlEventModel = WeR.Infrastructure.Enums.AdlEventModel;
using JsonEntities = WeR.Infrastructure.JsonEntities;
using WeR.Infrastructure.Shared.Aspects.Logging;
using WeR.Infrastructure;
using WeR.Infrastructure.Shared.Aspects.Exceptions;
using WeR.Infrastructure.Extenders;

namespace BL.Settings.Adl.ConfigFileGeneration
{
    public class AdlConfigFileHandler : IAdlConfigFileHandler
    {
        private readonly IAdlRulesHandler _adlRulesHandler;
        private readonly IAdlConfigFileBuilderFactory _adlConfigFileBuilderFactory;
        private readonly IFacadeCommandsExecutor _facadeCommandsExecutor;

        public AdlConfigFileHandler(IAdlRulesHandler adlRulesHandler, IAdlConfigFileBuilderFactory configFileBuilderFactory, IFacadeCommandsExecutor facadeCommandsExecutor)
        {
            _adlRulesHandler = adlRulesHandler;
            _adlConfigFileBuilderFactory = configFileBuilderFactory;
            _facadeCommandsExecutor = facadeCommandsExecutor;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        public bool InitConfigFileForBatch(IAdlConfigFileBuilderDataProviderInitDataBatch initDataBatch, IAdlAccountRules rules)
        {
            bool result;

            // The provider is resolved by the enum member's name, so the DeviceBatch key must
            // match how the provider is registered; Init has to run before GetData so the provider
            // holds the batch data.
            var dataProvider = IocManager.Instance.Resolve<IAdlConfigFileBuilderDataProvider>(AdlConfigFileBuilderDataProviderTypeEnum.DeviceBatch.ToString());
            dataProvider.Init(initDataBatch);
            var data = dataProvider.GetData(rules);

            var configFile = _adlConfigFileBuilderFactory.CreateConfigFile(rules, data);

            // For example, batch identifier 7 and a built name "cfg.bin" give "7-cfg.bin", which
            // is also the name the file is uploaded under.
            configFile.FileName = $"{data.BatchIdentifier}-{configFile.FileName}";

            // The returned value is the uploaded file name, which is passed to the panel as the
            // file's path on the FTP server.
            var filePathFullOnFtp = SaveFileToFtp(configFile);

            // The commands use the batch identifier from the input batch, while the file name
            // prefix uses the one from the provider's data.
            result = SendFtpCommands(rules.AccountIdentifier, filePathFullOnFtp, initDataBatch.BatchIdentifier, AdlEventModel.FileDownloadTypes.InitFile);

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        public bool SendFtpCommandsForRsu(string account, string filePathFullOnFtp, int batchIdentifier, RsuFileTypesEnum fileType)
        {
            bool result;

            // The RSU file type decides which download type the panel is told to expect.
            var deviceType = fileType.GetExpectedFtpDownloadTypeByRsuFileType();
            result = SendFtpCommands(account, filePathFullOnFtp, batchIdentifier, deviceType);

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        public bool SendFtpCommands(string account, string filePathFullOnFtp, int batchIdentifier, FileDownloadTypes deviceType)
        {
            bool result;

            // The FTP configuration is resolved and loaded again on every call rather than cached
            // in a field.
            var ftpConfigDto = IocManager.Instance.Resolve<IFtpUtilityConfigurationLoader>().GetConfiguration();
            result = SendFtpCommands(account, filePathFullOnFtp, 
                ftpConfigDto.Address, ftpConfigDto.Port, ftpConfigDto.UserName, ftpConfigDto.Password, 
                deviceType.GetDescription(), batchIdentifier);

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        private bool SendFtpCommands(string account, string filePathFullOnFtp,
            string ftpAddress, int ftpPort, string ftpUserName, string ftpPassword,
            string deviceType, int batchIdentifier)
        {
            bool result;

            // The account string must parse as an integer, otherwise int.Parse throws
            // FormatException before any command is sent.
            var adlResponse = _facadeCommandsExecutor.PanelFtpConfigure(int.Parse(account), ftpAddress, ftpPort, ftpUserName, ftpPassword);

            // The download is requested only after the panel accepted the FTP settings; any non-Ok
            // response stops here and returns false.
            if (adlResponse.Response != JsonEntities.ResponseCode.Ok)
            {
                result = false;
                return result;
            }

            adlResponse = _facadeCommandsExecutor.PanelFtpDownload(int.Parse(account), deviceType, filePathFullOnFtp, batchIdentifier);

            if (adlResponse.Response != JsonEntities.ResponseCode.Ok)
            {
                result = false;
                return result;
            }

            result = true;

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        public string InitConfigFile(string accountIdentifier)
        {
            string result;

            // The panel id is looked up from the account and read through Value without a check
            // before the rules are fetched.
            var rules = _adlRulesHandler.GetRulesForAccount(accountIdentifier, IocManager.Instance.Resolve<IPanelsDataManagerAdl>().GetPanelIdByAccountIdentifier(accountIdentifier).Value);

            var configFile = CreateConfigFile(rules);

            result = SaveFileToFtp(configFile);

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        private AdlConfigFile CreateConfigFile(IAdlAccountRules rules)
        {
            AdlConfigFile result;

            // Unlike the batch path, the Complete provider is used without an Init call, so all
            // data comes from the rules.
            var dataProvider = IocManager.Instance.Resolve<IAdlConfigFileBuilderDataProvider>(AdlConfigFileBuilderDataProviderTypeEnum.Complete.ToString());
            var data = dataProvider.GetData(rules);

            result = _adlConfigFileBuilderFactory.CreateConfigFile(rules, data);

            return result;
        }

        [LogAspectAfter]
        [ExceptionAspect]
        private string SaveFileToFtp(AdlConfigFile configFile)
        {
            string result;

            // GetTempFileName creates a new empty file with a unique name, so OpenWrite below
            // writes from the start with no old content left over.
            var filePath = Path.GetTempFileName();

            using (var file = File.OpenWrite(filePath))
            {
                // The header is written as raw bytes and the body follows it ASCII-encoded;
                // characters outside ASCII are replaced by '?'.
                file.Write(configFile.FileData.Header, 0, configFile.FileData.Header.Length);
                var enc = new ASCIIEncoding();
                int count = enc.GetByteCount(configFile.FileData.Body);
                file.Write(enc.GetBytes(configFile.FileData.Body), 0, count);
                file.Close();
            }

            var configFileFtpUtility = GetConfigFileFtpUtilityInstance();

            try
            {
                // A failed upload becomes an IOException, so callers get either the file name or
                // an exception, never a partial result.
                if (!configFileFtpUtility.Upload(configFile.FileName, filePath, true))
                    throw new IOException($"The configuration file {configFile.FileName} was not uploaded");
            }
            finally
            {
                // The temporary file is deleted whether the upload succeeds, fails or throws.
                File.Delete(filePath);
            }

            // The local temporary path is discarded; only the FTP file name is returned.
            result = configFile.FileName;

            return result;
        }

        /// <summary>
        /// Gets the configuration file FTP utility instance.
        /// </summary>
        /// <returns>IConfigFileFtpUtility.</returns>
        [LogAspectAfter]
        [ExceptionAspect]
        private IConfigFileFtpUtility GetConfigFileFtpUtilityInstance()
        {
            var configFileFtpUtility = IocManager.Instance.Resolve<IConfigFileFtpUtility>();
            // Init runs before the instance is returned, since Upload is called on it right away.
            configFileFtpUtility.Init();

            return configFileFtpUtility;
        }
    }
}
