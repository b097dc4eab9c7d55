namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    /// <summary>
    /// Event types
    /// </summary>
    public enum EventTypes
    {
        /// <example>3</example>
        Emergency_Panic_Alarm = 3,
        /// <example>8</example>
        Tamper_Alarm = 8,
        /// <example>9</example>
        Tamper_Alarm_Reset = 9,
        /// <example>101</example>
        Fire_Alarm = 101,
        /// <example>102</example>
        Fire_Alarm_Reset = 102,
        /// <example>103</example>
        Fire_Alarm_Cancelled = 103,
        /// <example>104</example>
        Water_Leakage_Alarm = 104,
        /// <example>105</example>
        Water_Leakage_Alarm_Reset = 105,
        /// <example>107</example>
        Gas_Alarm = 107,
        /// <example>108</example>
        Gas_Alarm_Reset = 108,
        /// <example>109</example>
        Gas_Alarm_Cancelled = 109,
        /// <example>113</example>
        Extreme_Hot_Temperature_Alarm = 113,
        /// <example>114</example>
        Extreme_Hot_Temperature_Restored = 114,
        /// <example>115</example>
        Extreme_Hot_Temperature_Cancelled = 115,
        /// <example>116</example>
        Extreme_Cold_Temperature_Alarm = 116,
        /// <example>117</example>
        Extreme_Cold_Temperature_Restored = 117,
        /// <example>118</example>
        Extreme_Cold_Temperature_Cancelled = 118,
        /// <example>156</example>
        Emergency_Panic_Alarm_Cancelled = 156,
        /// <example>201</example>
        Mains_Power_Failure = 201,
        /// <example>202</example>
        Mains_Power_Restored = 202,
        /// <example>203</example>
        Low_Battery = 203,
        /// <example>204</example>
        Low_Battery_Reset = 204,
        /// <example>205</example>
        Empty_Battery = 205,
        /// <example>206</example>
        Battery_Restored = 206,
        /// <example>207</example>
        Messages_Lost = 207,
        /// <example>211</example>
        Supervision_Lost = 211,
        /// <example>212</example>
        Supervision_Restored = 212,
        /// <example>233</example>
        Time_Zone_Not_Defined = 233,
        /// <example>234</example>
        MobilePhoneNumberProvisioningFail = 234,
        /// <example>240</example>
        CommunicationLostWithMonitoringStation = 240,
        /// <example>241</example>
        CommunicationRestoredWithMonitoringStation = 241,
        /// <example>242</example>
        CommunicationLinkDown = 242,
        /// <example>243</example>
        CommunicationLinkRestored = 243,
        /// <example>326</example>
        Software_Release_Information = 326,
        /// <example>330</example>
        Control_Panel_File_Download_Result = 330,
        /// <example>333</example>
        Time_Zone_Changed = 333,
        /// <example>351</example>
        Device_Reset_Information = 351,
        /// <example>352</example>
        Device_Software_Updated = 352,
        /// <example>360</example>
        Configuration_Sent_To_Control_Panel = 360,
        /// <example>361</example>
        Control_Panel_Configuration_Failed = 361,
        /// <example>363</example>
        Time_Zone_Defined = 363,
        /// <example>364</example>
        Device_Paired_With_Mobile_Application = 364,
        /// <example>365</example>
        Device_Unpaired_From_Mobile_Application = 365,
        /// <example>366</example>
        NotWorn = 366,
        /// <example>367</example>
        PairedDeviceLowBattery = 367,
        /// <example>368</example>
        PairedDeviceBatteryOk = 368,
        /// <example>369</example>
        PairedDeviceCommunicationLost = 369,
        /// <example>370</example>
        PairedDeviceCommunicationOk = 370,
        /// <example>372</example>
        PanelHeartbeat = 372,
        /// <example>705</example>
        Panel_Online = 705,
        /// <example>706</example>
        Panel_Offline = 706,
        /// <example>707</example>
        Email_Notification_Failed = 707,
        /// <example>708</example>
        SMS_Notification_Failed = 708,
        /// <example>860</example>
        Automatic_Photos_Received = 860,
        /// <example>867</example>
        User_Requested_Photos_Received = 867,

        /// <example>1901</example>
        User_Reported_Technical_Issue = 1901,
        /// <example>1902</example>
        User_Reported_Device_Issue = 1902,
        /// <example>1903</example>
        User_Reported_Sickness = 1903,
        /// <example>2001</example>
        Possible_Fall_Alert = 2001,
        /// <example>2003</example>
        Unusual_Activity_Alert = 2003,
        /// <example>2101</example>
        Door_Left_Open = 2101,
        /// <example>2103</example>
        Out_of_Home_Alert = 2103,
        /// <example>2104</example>
        Back_At_Home_Alert = 2104,
        /// <example>2105</example>
        No_Presence = 2105,
        /// <example>2106</example>
        Low_Number_of_Detections = 2106,
        /// <example>2107</example>
        Presence = 2107,
        /// <example>2108</example>
        Excessive_Number_of_Detections = 2108,
        /// <example>2109</example>
        No_Period_of_Sustained_Activity = 2109,
        /// <example>2110</example>
        Low_Number_of_Periods_of_Sustained_Activity = 2110,
        /// <example>2111</example>
        Unexpected_Period_of_Sustained_Activity = 2111,
        /// <example>2112</example>
        Excessive_Number_of_Periods_of_Sustained_Activity = 2112,
        /// <example>2113</example>
        Short_Total_Sustained_Activity_Duration = 2113,
        /// <example>2114</example>
        Long_Total_Sustained_Activity_Duration = 2114,
        /// <example>2115</example>
        Short_Duration_from_First_Detection_to_Last = 2115,
        /// <example>2116</example>
        Extreme_Inactivity = 2116,
        /// <example>2117</example>
        Wandering = 2117,
        /// <example>2151</example>
        Missed_Reminder = 2151,
        /// <example>2152</example>
        No_Activity = 2152,
        /// <example>2153</example>
        Activity_Resumed = 2153,
        /// <example>2154</example>
        Fall_Alarm = 2154,
        /// <example>2155</example>
        Fall_Alarm_Cancelled = 2155,
        /// <example>2201</example>
        Unexpected_Entry_or_Exit = 2201,

        /// <example>10000</example>
        Heart_Beat = 10000,

        /// <summary>The alarm that the Valreza formatter forwards: the emergency panic alarm.</summary>
        Covenant = Emergency_Panic_Alarm
    }
}
