/*
 * Lists the settings read from the environment: database and panel-detection connection strings
 * and switches, a service broker key, a storage container, and the TCP listener and FTP server
 * settings.
 */
namespace WeR.Infrastructure.EnvironmentVariables
{
    /// <summary>
    /// Each name is the environment variable that holds the setting.
    /// </summary>
    public enum EnvironmentVariableTypesEnum
    {
        ConnectionString,
        DBConnectionString,
        /// <summary>
        /// Renaming a member changes the variable that is read.
        /// </summary>
        PanelDectionsEnableActivitiesFileUniquenessCheck,
        PanelDetectionsConnectionString,
        PanelDetectionsEnableDataValidityCheck,
        PanelDetectionsFilteredEvents,
        SERVICEBROKER_CONFIG_KEY,
        Storage_Container,
        TcpListenerAddress,
        TcpListenerPort,
        TcpListenerSslPort,
        TcpListenerCertificate,
        TcpListenerConnectionTimeout,
        FtpServerAddress,
        FtpServerPort,
        FtpServerUserName,
        FtpServerPassword
    }
}
