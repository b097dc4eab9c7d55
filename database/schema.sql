-- The database that the SqlClient stand-in (stubs/SqlClient) creates for a new database file:
-- the tables and columns that the code reads and writes, in SQL that SQLite runs. Type names are
-- SQL Server's, so that the stand-in gives back BIT, INT and DATETIME values as SqlClient does.

-- Readers do not block writers: Parser reads the open activity through one connection while it
-- closes it through another.
PRAGMA journal_mode = WAL;

-- Panels (ParserDbCls via Parser: GetInfo, Insert, UpdateTbl, GetId).
CREATE TABLE CpTbl (
    CpId INTEGER PRIMARY KEY,
    Account NVARCHAR(50),
    MajorSoftwareVersion NVARCHAR(10),
    MinorSoftwareVersion NVARCHAR(10),
    MicroSoftwareVersion NVARCHAR(10),
    ControlPanelServicePackageId INT,
    -- The panel's account as GetUserAccount gives it, its vendor and ADL settings
    -- (IPanelsDataManagerAdl, IVendorsDal, IServicePackageDataAccess).
    VendorId INT,
    DeviceType INT,
    ServicePackageCode NVARCHAR(50),
    ServiceProviderAccountNumber NVARCHAR(50),
    PanelSerialNumber NVARCHAR(50),
    ServiceProviderSerialNumber NVARCHAR(50),
    InstallState INT,
    -- What the parser keeps of a panel (IPanelsDataManagerAdl): its time zone (TimeZoneTbl) and
    -- whether it takes time-zone commands, its build numbers, when its last message and activity
    -- file came, where the last raw activity was, and how many hours without the activity tracker
    -- worn raise an alert.
    TimeZoneId INT,
    TimeZoneSupport BIT,
    BuildVersion INT,
    SubVersion INT,
    SubBuildVersion INT,
    LastMessageReceivedUtc DATETIME,
    LastActivityFileReceivedUtc DATETIME,
    LastLocationActivity INT,
    LastLocationTime DATETIME,
    EpaComplianceNotificationInHours INT
);

-- Panel user settings (ParserDbCls.IsBypass; AlertHdlrDbCls via AlertInfoCls).
CREATE TABLE CpUsrTbl (
    iCpId INT,
    bBypass BIT,
    AbnormalActivitySensitivity DECIMAL,
    ActvtLogicTbl_iSetId INT
);

-- The low-activity grade's rules and learned thresholds, and the actions and clusters that its
-- rules measure (AlertHdlrDbCls via AlertInfoCls). A panel's set of activity logic gives per
-- device the subset of report rules, each of a rule kind (RuleTbl) and a period.
CREATE TABLE ActvtLogicTbl (
    iSetId INT,
    iDevId INT,
    iMinDuration INT,
    iAnalysisTypeId INT,
    iSubSetId INT,
    iReportRulesetId INT
);

CREATE TABLE ActvtDevTbl (
    ActivityDevId INT,
    ActivityDevType NVARCHAR(50)
);

CREATE TABLE ReportRulesTbl (
    iReportSetId INT,
    iRulePeriodId INT,
    iRuleId INT,
    iActvtSubSetId INT,
    iRuleTxt NVARCHAR(100),
    iRuleGroupId INT,
    iGrade INT,
    iSequenceId INT,
    sRuleTxtLow NVARCHAR(100),
    sRuleTxtHigh NVARCHAR(100),
    sRuleTxtNoActvt NVARCHAR(100),
    sRuleTxtVryLow NVARCHAR(100),
    sRuleTxtVryHigh NVARCHAR(100),
    sRuleTxtNormal NVARCHAR(100),
    iRuleThType INT,
    Units NVARCHAR(20)
);

CREATE TABLE RulePeriodTbl (
    iRulePeriodId INT,
    tPriodStartTime TIME,
    tPriodEndTime TIME,
    sPriodLbl NVARCHAR(50)
);

CREATE TABLE RuleTbl (
    iRuleId INT,
    iRuleName NVARCHAR(50)
);

CREATE TABLE ActvtLogicThresholdTbl (
    iCpId INT,
    iReportSetId INT,
    dProbability FLOAT,
    dAverage FLOAT,
    ThresholdLow FLOAT,
    ThresholdMid FLOAT,
    ThresholdHigh FLOAT
);

CREATE TABLE ActionTbl (
    iActionId INTEGER PRIMARY KEY,
    iCpId INT,
    iDevId INT,
    StartTime DATETIME,
    EndTime DATETIME,
    Duration INT,
    iNumOfActvt INT
);

CREATE TABLE ClusterTbl (
    iCpId INT,
    iDevId INT,
    StartTime DATETIME,
    EndTime DATETIME,
    Duration INT,
    ActvtCount INT
);

-- Devices installed in a panel's rooms; a room of device group 20 is a combined activity.
CREATE TABLE InstallationTbl (
    iCpId INT,
    iDevRoomId INT,
    iAssociatedDevGroup INT
);

-- Activities (ParserDbCls.InsertActivity, getLastReportedAcivityRecordDate; Parser.updateLastActive;
-- AlertHdlrDbCls via AlertInfoCls).
CREATE TABLE actvtTbl (
    ActvtId INTEGER PRIMARY KEY,
    CpId INT,
    [DateTime] DATETIME,
    DateTimeUtc DATETIME,
    ActvtDevId INT,
    ActvtSigId INT,
    ActvtParam2 INT,
    iDevRoomId INT,
    ActvtGroupId INT,
    EndTime DATETIME,
    Duration FLOAT
);

-- Alert states (ParserDbCls.InsertAlert).
CREATE TABLE ActvtAlrtStsTbl (
    iAlertTypeId INT,
    iAlertStstus INT,
    dStatusDateTime DATETIME,
    iCpId INT,
    sAlrt NVARCHAR(255),
    sPrm1 NVARCHAR(56),
    sPrm2 NVARCHAR(1280),
    sPrm3 NVARCHAR(255),
    EndTime DATETIME,
    Duration FLOAT
);

-- Bed sensor readings (ParserDbCls.InsertEmFit).
CREATE TABLE EmfitDataTbl (
    CpId INT,
    Hr NVARCHAR(100),
    HrQual NVARCHAR(100),
    Rr NVARCHAR(100),
    RrQual NVARCHAR(100),
    TimeDate DATETIME
);

-- Stored real-time alerts, as AlertHandler.AddAlertRtProc hands them on (spIsEventExists).
CREATE TABLE AlertRtProcTbl (
    iCpId INT,
    iDevId INT,
    dTime DATETIME,
    dLogTime DATETIME,
    iType NVARCHAR(50),
    iParam1 INT,
    iParam2 INT,
    iParam3 INT,
    iParam4 INT,
    iParam5 INT,
    iState INT,
    originalMsg NVARCHAR(1024),
    panelUtcTime DATETIME,
    serverUtcTime DATETIME
);

-- Stored ADL alerts of a panel (IAlertsDal): the event code (EHCP_EVENT), the alert type
-- (E_AlertType), and how and when the alert was closed.
CREATE TABLE AlertTbl (
    AlertId INTEGER PRIMARY KEY,
    AlertRawId NVARCHAR(36),
    CpId INT,
    EventCode INT,
    AlertTypeId INT,
    IsClosed BIT NOT NULL DEFAULT 0,
    ClosedTime DATETIME,
    ClosedUtcTime DATETIME,
    ClosedBy NVARCHAR(50),
    OverrideRequesterName NVARCHAR(50),
    HandlingConclusion INT
);

-- The attributes of stored alerts (AlertAttributeTypeEnum keys).
CREATE TABLE AlertAttributeTbl (
    AlertId INT,
    AttributeType INT,
    Value NVARCHAR(255)
);

-- The mobile phones paired with a panel (IDevicesDataManagerAdl).
CREATE TABLE MobilePhoneTbl (
    CpId INT,
    PhoneNumberInLocalFormat NVARCHAR(20)
);

-- A vendor's pool of accounts to hand out (IAccountsDataAccess).
CREATE TABLE AvailableAccountsTbl (
    VendorId INT,
    Account NVARCHAR(50),
    IsFree BIT
);

-- ADL account rules, vendor ADL settings and ADL alerts (the WeR.DataAccess classes behind
-- BL.Settings.Adl).

-- Vendors, with the password policy each names (ConfigurationPoliciesDataAccess) and their other
-- settings (VendorsDal); PhoneRegistrationSettings is a JSON document of the PIN code rules, a rule
-- it leaves out keeps its default.
CREATE TABLE VendorTbl (
    VendorId INTEGER PRIMARY KEY,
    VendorName NVARCHAR(100),
    VendorExternalId NVARCHAR(50),
    PasswordPolicy NVARCHAR(50),
    PanelTimeZoneChangeInterval INT,
    PhoneRegistrationSettings NVARCHAR(1000)
);

-- A vendor's service packages, with the rules and user policies each names.
CREATE TABLE ServicePackageTbl (
    VendorId INT,
    PackageCode NVARCHAR(50),
    PanelServicePackage INT,
    RulesPolicyId NVARCHAR(50),
    UserPolicyId NVARCHAR(50),
    IsAffiliated BIT
);

-- Policies under their id, each a JSON document: a rules policy holds Global
-- (MaxNumberOfRules, MaxNumberOfPeriods, MaxValueRuleDefinitionType, MaxValuePeriodDefinitionType)
-- and Rules.RulesLimitations ({RuleType, Value} each); a user policy is a list of
-- {CareGiverType, MaxValue}.
CREATE TABLE ConfigurationPolicyTbl (
    PolicyId NVARCHAR(50),
    Policy NVARCHAR(4000)
);

-- A panel's rules (AdlRulesDataAccess). A column of a capability that the rule's type lacks stays
-- NULL; GroupDeviceList holds its entries separated by commas.
CREATE TABLE AdlRuleTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    SystemId NVARCHAR(36),
    LogicalRuleType INT,
    RuleDefinitionType INT,
    Name NVARCHAR(100),
    Enabled BIT,
    Editable BIT,
    PeriodSystemId NVARCHAR(36),
    DaysOfWeek INT,
    DurationValue INT,
    DurationUnits INT,
    DelayValue INT,
    DelayUnits INT,
    NumOfDetectionsValue INT,
    IsGroup BIT,
    GroupDeviceId INT,
    GroupDeviceList NVARCHAR(100)
);

-- A panel's rule periods.
CREATE TABLE AdlRulePeriodTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    SystemId NVARCHAR(36),
    Name NVARCHAR(100),
    Is24Hours BIT,
    StartTime DATETIME,
    EndTime DATETIME,
    Editable BIT,
    PeriodDefinitionType INT
);

-- The default rules and periods of a vendor's service package, as AdlRuleTbl and AdlRulePeriodTbl.
CREATE TABLE AdlDefaultRuleTbl (
    Id INTEGER PRIMARY KEY,
    VendorId INT,
    PackageCode NVARCHAR(50),
    SystemId NVARCHAR(36),
    LogicalRuleType INT,
    RuleDefinitionType INT,
    Name NVARCHAR(100),
    Enabled BIT,
    Editable BIT,
    PeriodSystemId NVARCHAR(36),
    DaysOfWeek INT,
    DurationValue INT,
    DurationUnits INT,
    DelayValue INT,
    DelayUnits INT,
    NumOfDetectionsValue INT,
    IsGroup BIT,
    GroupDeviceId INT,
    GroupDeviceList NVARCHAR(100)
);

CREATE TABLE AdlDefaultRulePeriodTbl (
    Id INTEGER PRIMARY KEY,
    VendorId INT,
    PackageCode NVARCHAR(50),
    SystemId NVARCHAR(36),
    Name NVARCHAR(100),
    Is24Hours BIT,
    StartTime DATETIME,
    EndTime DATETIME,
    Editable BIT,
    PeriodDefinitionType INT
);

-- Each save of a panel's rules opens a configuration set; the newest is the rules' one.
CREATE TABLE AdlConfigurationSetTbl (
    ConfigurationSetId INTEGER PRIMARY KEY,
    CpId INT,
    Created DATETIME
);

-- A panel's configuration tasks (AdlTaskHandler): Pending until carried out, Replaced when a newer
-- configuration set comes first.
CREATE TABLE AdlTaskTbl (
    TaskId INTEGER PRIMARY KEY,
    CpId INT,
    ConfigurationSetId INT,
    Status NVARCHAR(20),
    Created DATETIME
);

-- A panel's devices (DevicesDataManagerAdl): DeviceId is the device's number on the panel; the
-- family (1 ADL, 2 safety), identifier and label (PanelsDataManagerAdl.GetDeviceDetails); the
-- row's Id and the device's activity (ActvtTypes) (DevicesDataManagerAdl.GetDevices).
CREATE TABLE AdlDeviceTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    DeviceId INT,
    DeviceFamily INT,
    DeviceIdentifier NVARCHAR(50),
    Label NVARCHAR(100),
    ActivityType INT,
    -- The device's own type (DEVICE_TYPE) where its events name a generic one, and the battery
    -- state its alerts report (DevicesDataManagerAdl.SaveDeviceState).
    BaseDeviceType INT,
    BatteryStatus INT,
    BatteryStatusUpdatedUtc DATETIME
);

-- An account's users and the role each holds (AdlUserRolesEnum) (ADLUserDataAccess).
CREATE TABLE AdlUserTbl (
    UserId INTEGER PRIMARY KEY,
    Account NVARCHAR(50),
    -- The vendor of an administrator (UsersHandler).
    VendorId INT,
    Role INT,
    LanguageId INT,
    UserName NVARCHAR(100),
    Email NVARCHAR(100)
);

-- Texts by language, kind of entity (ResourceLocalizedEntityTypesEnum) and key
-- (ResourceLocalizedDataAccess).
CREATE TABLE ResourceLocalizedTbl (
    LanguageId INT,
    EntityType INT,
    ResourceKey NVARCHAR(50),
    Value NVARCHAR(200)
);

-- System parameters (SystemParametersManager).
CREATE TABLE SystemParameterTbl (
    CallerIdentifier NVARCHAR(50),
    CallerName NVARCHAR(100),
    ParameterKey NVARCHAR(100),
    Value NVARCHAR(1000)
);

-- A user's notifications (AlertsDal); Status holds the UserNotificationStatusTypes name.
CREATE TABLE UserNotificationTbl (
    NotificationId INTEGER PRIMARY KEY,
    UserId INT,
    Status NVARCHAR(20),
    Account NVARCHAR(50),
    NotificationGroup NVARCHAR(50),
    NotificationType NVARCHAR(50),
    Created DATETIME,
    Updated DATETIME,
    Longitude FLOAT,
    Latitude FLOAT,
    HorizontalAccuracy FLOAT,
    SenderType NVARCHAR(50),
    SenderId NVARCHAR(50)
);

-- Phone registration, vendors and settings (the WeR classes behind BL.Settings.TempToken,
-- BL.Settings.Vendor and BL.Settings.SettingsHandler).

-- A vendor's name in each language.
CREATE TABLE VendorNameTbl (
    VendorId INT,
    LanguageId INT,
    Name NVARCHAR(100)
);

-- The statuses a vendor's accounts can hold.
CREATE TABLE AccountStatusTbl (
    VendorId INT,
    KeyId INT,
    DisplayName NVARCHAR(50),
    Description NVARCHAR(200),
    IsDefault BIT
);

-- The time zones a vendor offers (TimeZoneTbl ids).
CREATE TABLE VendorTimeZoneTbl (
    VendorId INT,
    TimeZoneId INT
);

-- The alert preferences a vendor's new users of a role (AdlUserRolesEnum) start with, a JSON
-- document of DefaultUserSettings.
CREATE TABLE AlertPreferencesDefaultTbl (
    VendorId INT,
    Role INT,
    Preferences NVARCHAR(2000)
);

-- PIN codes sent to phone numbers to register them, with their wrong tries; IssueTime is UTC.
CREATE TABLE PhoneNumberRegistrationTbl (
    Id INTEGER PRIMARY KEY,
    VendorId INT,
    PhoneNumber NVARCHAR(20),
    PinCode NVARCHAR(20),
    IssueTime DATETIME,
    RetryCount INT NOT NULL DEFAULT 0,
    IsUsed BIT NOT NULL DEFAULT 0
);

-- Session tokens: of an account, or temporary ones of a phone's registration; ExpirationTime is UTC.
CREATE TABLE UserSessionTokenTbl (
    Token NVARCHAR(64),
    Account NVARCHAR(50),
    PhoneNumberRegistrationId INT,
    ExpirationTime DATETIME
);

-- The languages and countries offered for each panel type (SettingsDataManager): a row for each panel
-- type; a country's name is given in a language.
CREATE TABLE LanguageTbl (
    LanguageId INT,
    CultureName NVARCHAR(20),
    Name NVARCHAR(50),
    PanelTypeCode INT
);

CREATE TABLE CountryTbl (
    CountryId INT,
    LanguageId INT,
    Name NVARCHAR(100),
    PanelTypeCode INT
);

-- Time zones with their Olson names (SettingsDataManager), each of a country.
CREATE TABLE TimeZoneTbl (
    TimeZoneId INT,
    OlsonName NVARCHAR(50),
    CountryId INT
);

-- Event uploader subscribers and their plug-in chain (EupSubscriberManagerCache): the full type
-- names of the formatter, the transmitter and each filter.
CREATE TABLE EupSubscriberTbl (
    SubscriberId INT,
    FormatterType NVARCHAR(200),
    TransmitterType NVARCHAR(200)
);

CREATE TABLE EupSubscriberFilterTbl (
    SubscriberId INT,
    FilterType NVARCHAR(200)
);

-- The event uploader subscribers of each panel (EupPanelCache).
CREATE TABLE EupPanelSubscriberTbl (
    CpId INT,
    SubscriberId INT
);

-- What a panel's configuration file needs (002 ConfigFileGeneration): the panel's reporting
-- intervals in minutes (PanelsDataManagerAdl.GetPanelDataFromDb) and its devices' associations
-- (DevicesDataManagerAdl).
ALTER TABLE CpTbl ADD COLUMN ActivityReportInterval INT;
ALTER TABLE CpTbl ADD COLUMN PeriodicTestPeriod INT;

CREATE TABLE AdlDeviceAssociationTbl (
    CpId INT,
    DeviceId INT,
    AssociationType INT,
    RelatedDeviceId INT
);

-- Security zone settings of a panel's devices, by the device's Id in AdlDeviceTbl.
CREATE TABLE AdlDefaultSecurityZoneTbl (
    CpId INT,
    DeviceRowId INT,
    ClearPossibleFall BIT
);

-- A panel's calculated rules (RuleType PossibleFall or LowActivity) and their periods
-- (AdlRulesDataAccess.GetRulesForOldAnalytics).
CREATE TABLE AdlAnalyticsPeriodTbl (
    CpId INT,
    PeriodId INT,
    Name NVARCHAR(100),
    Is24Hours BIT,
    StartTime DATETIME,
    EndTime DATETIME,
    ExternalId NVARCHAR(36)
);

CREATE TABLE AdlAnalyticsRuleTbl (
    CpId INT,
    RuleType NVARCHAR(20),
    PeriodId INT,
    PeriodExternalId NVARCHAR(36),
    IsGroup BIT,
    GroupDeviceId INT,
    DurationValue INT,
    NumOfDetectionsValue INT
);

-- Parsed activity files (Parser): the detections bulk-copied into the gate of analysed activities,
-- of raw (not analysed) activities and of the bed sensors, and the periods of activity (PoSA).
CREATE TABLE ActivitiesGate01 (
    CpId INT,
    [DateTime] DATETIME,
    ActvtDevId INT,
    ActvtSigId INT,
    ActvtParam2 NVARCHAR(50),
    iDevRoomId INT,
    ActvtGroupId INT,
    DateTimeUtc DATETIME,
    FileId INT,
    isSupervisory BIT
);

CREATE TABLE RawActivities (
    CpId INT,
    [DateTime] DATETIME,
    ActvtDevId INT,
    ActvtSigId INT,
    ActvtParam2 NVARCHAR(50),
    iDevRoomId INT,
    ActvtGroupId INT,
    DateTimeUtc DATETIME,
    FileId INT,
    isSupervisory BIT
);

CREATE TABLE BedSensorActivitiesGate01 (
    CpId INT,
    [DateTime] DATETIME,
    ActvtDevId INT,
    ActvtSigId INT,
    ActvtParam2 NVARCHAR(50),
    iDevRoomId INT,
    ActvtGroupId INT,
    DateTimeUtc DATETIME,
    FileId INT,
    isSupervisory BIT
);

CREATE TABLE PoSAGate01 (
    CpId INT,
    DeviceId INT,
    Started DATETIME,
    Ended DATETIME,
    Duration FLOAT,
    ActivityTypeId INT,
    StatusId INT,
    Sequence INT,
    StartedUtc DATETIME,
    EndedUtc DATETIME,
    StartFileId INT,
    EndFileId INT
);

-- The activity files a panel sent, by name (PanelsDataManagerAdl.SavePanelFileDetails).
CREATE TABLE PanelFileTbl (
    FileId INTEGER PRIMARY KEY,
    CpId INT,
    Account NVARCHAR(50),
    FileName NVARCHAR(100),
    Content VARBINARY(8000),
    CreatedUtc DATETIME
);

-- Periods in which a panel's data was lost (DataLostPeriodTypes); open while Ended is NULL.
CREATE TABLE PanelDataLostPeriodTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    Started DATETIME,
    StartedUtc DATETIME,
    Ended DATETIME,
    EndedUtc DATETIME,
    Duration FLOAT,
    RowType INT
);

-- Periods in which the resident was out of home (OutOfHomeStatusTypes); open while Ended is NULL.
CREATE TABLE PanelOutOfHomeTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    DeviceId INT,
    Started DATETIME,
    StartedUtc DATETIME,
    Ended DATETIME,
    EndedUtc DATETIME,
    Duration FLOAT,
    StatusId INT
);

-- A panel's production information, as its installation tool reports it.
CREATE TABLE PanelProductionInformationTbl (
    Account NVARCHAR(50),
    SerialNumber NVARCHAR(50),
    PcbRevision INT,
    BomRevision NVARCHAR(10),
    SupportIndication INT,
    RadioFrequency INT,
    ProductionLine INT,
    ProductionWeek INT,
    ProductionYear INT
);

-- Attributes of a panel's devices (PanelInformationRecordAttributeTypeEnum), such as versions.
CREATE TABLE DeviceAttributeTbl (
    CpId INT,
    DeviceFamily INT,
    DeviceNumber INT,
    AttributeType INT,
    Value NVARCHAR(100)
);

-- Steps per hour of a device (ResidentHourlyStepRecordDataAccess), counted over MinutePartOfHour.
CREATE TABLE ResidentHourlyStepTbl (
    Id INTEGER PRIMARY KEY,
    CpId INT,
    DeviceNumber INT,
    DeviceFamily INT,
    DailyHour DATETIME,
    MinutePartOfHour INT,
    StepCount INT,
    PanelTime DATETIME,
    PanelUTCTime DATETIME,
    ServerTime DATETIME,
    ServerUTCTime DATETIME
);

-- Whether the activity tracker was worn in each hour (ResidentHourlyEpaComplianceRecordsDataAccess).
CREATE TABLE ResidentHourlyEpaComplianceTbl (
    Id INTEGER PRIMARY KEY,
    DeviceId INT,
    DailyHour DATETIME,
    Worn BIT,
    AlertRaised DATETIME,
    CreatedUTC DATETIME,
    UpdatedUTC DATETIME
);

-- The panels of patients (AdlProDayStoryReportDataAccess).
CREATE TABLE PatientTbl (
    PatientId INT,
    CpId INT
);

-- What was last notified of a panel's device and when, and which of its events was last sent as an alert
-- (DevicesDataManagerAdl; the notification rules of tamper events).
CREATE TABLE DeviceNotifiedStateTbl (
    CpId INT,
    DeviceId INT,
    EventType INT,
    Sequence BIGINT,
    OriginalMessage NVARCHAR(1000),
    NotifiedUtc DATETIME,
    AlertEventType INT,
    AlertSequence BIGINT
);

-- Batches of panel jobs (BatchFileManager): what a batch sends (CommandType,
-- PanelBatchFileCommandTypeEnum) and where it is (ReferencesStatus, BatchCommandReferencesStatus;
-- ContentStatus, BatchFileContentStatus); its file: FileName on the FTP server, FilePath once
-- uploaded, FileType (RsuFileTypesEnum) and Content, the RSU file's text or the settings of a
-- configuration file batch (PanelConfigurationAttributes.ToDbString); RetryCount and Status
-- (BatchPanelStatus) of its upload step.
CREATE TABLE PanelBatchTbl (
    Id INTEGER PRIMARY KEY,
    BatchId NVARCHAR(36),
    CommandType INT,
    FileName NVARCHAR(260),
    FilePath NVARCHAR(260),
    FileType INT,
    Content NVARCHAR(4000),
    ReferencesStatus INT,
    ContentStatus INT,
    RetryCount INT,
    Status INT,
    Description NVARCHAR(200),
    ModifiedByUserName NVARCHAR(100),
    CreatedDate DATETIME,
    UpdatedDate DATETIME
);

-- The panels of a batch (PanelBatchTbl.Id): their status (BatchPanelStatus), tries, and the
-- description of their last result.
CREATE TABLE PanelBatchPanelTbl (
    PanelBatchId INT,
    CpId INT,
    Status INT,
    RetryCount INT,
    MaxRetryCount INT,
    Description NVARCHAR(1000),
    CreatedDate DATETIME,
    UpdatedDate DATETIME
);

-- The arguments of a command batch (Code, BatchFilePanelCommandArgumentCodesEnum).
CREATE TABLE PanelBatchAttributeTbl (
    PanelBatchId INT,
    Code INT,
    Value NVARCHAR(200),
    ArgumentGuid NVARCHAR(36)
);

-- The panel command manager job messages that have finished.
CREATE TABLE PanelCommandManagerJobTbl (
    ProcessJobId NVARCHAR(36),
    BatchId NVARCHAR(36),
    PanelIds NVARCHAR(4000),
    FinishedDate DATETIME
);

-- Whether a panel is online, so that commands can be sent to it (PanelsDataManagerAdl).
ALTER TABLE CpTbl ADD COLUMN IsOnline BIT;

-- Events that the server raises (ServerEventHandler): their type, panel and device, and the event
-- as it travels (JSON).
CREATE TABLE ServerEventTbl (
    ServerEventId INTEGER PRIMARY KEY,
    ServerEventType INT,
    CpId INT,
    Account NVARCHAR(50),
    DeviceId NVARCHAR(50),
    SerializedServerEvent NVARCHAR(4000)
);

-- Events of outside systems (ExternalSystemEventHandler): ExternalSystemPayloadTypesEnum and the
-- message as it came.
CREATE TABLE ExternalSystemEventTbl (
    ExternalSystemEventId INTEGER PRIMARY KEY,
    PayloadType INT,
    OriginalMessage NVARCHAR(4000)
);

-- Panel information records as the panel sent them (PanelInformationRecordsHandler).
CREATE TABLE PanelInformationRecordsTbl (
    PanelInformationRecordsId INTEGER PRIMARY KEY,
    Data VARBINARY(8000)
);
