using WeR.Infrastructure.Exceptions;
using WeR.Infrastructure.Interfaces.Notification;
using WeR.Infrastructure.Interfaces.TempToken;
using WeR.Infrastructure.JsonEntities;
using Xunit;

namespace Zeus.Tests;

/// <summary>
/// Phone-number registration by PIN code through the program's registrations, on the database file
/// of the ADL tests; each test has a vendor and a phone number of its own. A vendor that stores no
/// PIN rules has the defaults: 3 wrong tries, 3 minutes.
/// </summary>
public class PhoneRegistrationTests
{
    private readonly IPhoneNumberRegistrationHandler _handler = ProgramContainer.Instance.Resolve<IPhoneNumberRegistrationHandler>();
    private readonly IPhoneRegistrationValidator _validator = ProgramContainer.Instance.Resolve<IPhoneRegistrationValidator>();
    private readonly int _vendorId = AdlDatabase.NextNumber();
    private readonly MobilePhoneNumberDto _phone = new() { PhoneNumberInLocalFormat = $"05{AdlDatabase.NextNumber()}" };

    // A length of 0 or less gives the default of six digits.
    [Theory]
    [InlineData(4, 4)]
    [InlineData(0, 6)]
    public void PinCodeIsDigitsOfTheLengthIssuedAtDatabaseUtcTime(int length, int expectedLength)
    {
        var before = DateTime.UtcNow.AddSeconds(-1);

        var pinCode = _handler.CreatePinCode(length);

        Assert.Matches($"^[0-9]{{{expectedLength}}}$", pinCode.Token);
        Assert.InRange(pinCode.IssueTime, before, DateTime.UtcNow.AddSeconds(1));
    }

    // A phone paired with a panel gets a session of the panel's account, any other a temporary one
    // of its registration; either way the PIN code can be used once only.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RightPinCodeGivesTokenOnce(bool pairedPhone)
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        if (pairedPhone)
        {
            AdlDatabase.Execute("INSERT INTO CpTbl (Account, VendorId) VALUES (@account, @vendorId); INSERT INTO MobilePhoneTbl (CpId, PhoneNumberInLocalFormat) VALUES (SCOPE_IDENTITY(), @phone)",
                ("@account", account), ("@vendorId", _vendorId), ("@phone", _phone.PhoneNumberInLocalFormat));
        }

        var pinCode = SavePinCode(0);

        var result = _handler.HandleRegistrationWithCode(_vendorId, _phone, pinCode.Token);

        Assert.Equal(!pairedPhone, result.IsTempToken);
        var session = SessionOf(result.Token);
        Assert.Equal(pairedPhone ? account : null, session[0]);
        Assert.Equal(pairedPhone ? null : (object)Attempt().Id, session[1]);
        Assert.Equal(ResponseCode.ServerError_PhoneRegistrationPinCodeIsUsed, Refusal(pinCode.Token).Response);
    }

    [Fact]
    public void WrongPinCodeCountsTriesUntilThePinCodeIsBlocked()
    {
        AdlDatabase.Execute("INSERT INTO VendorTbl (VendorId, PhoneRegistrationSettings) VALUES (@vendorId, '{\"PinCodeMaximumRetriesAllowed\": 1}')", ("@vendorId", _vendorId));
        var pinCode = SavePinCode(0);
        var wrongPinCode = pinCode.Token == "1234" ? "4321" : "1234";

        Assert.Equal(ResponseCode.ServerError_PhoneRegistrationNotFoundByNumber, Refusal(wrongPinCode).Response);
        Assert.Equal((1, false), (Attempt().RetryCount, Attempt().IsUsed));
        Assert.Equal(ResponseCode.ServerError_PhoneRegistrationMaxRetriesReached, Refusal(wrongPinCode).Response);
        Assert.Equal((2, true), (Attempt().RetryCount, Attempt().IsUsed));
        Assert.Equal(ResponseCode.ServerError_PhoneRegistrationPinCodeIsUsed, Refusal(pinCode.Token).Response);
    }

    // The default PIN code lives 3 minutes; an expired one is reported as used, and stays unused.
    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void PinCodeExpiresAfterTheVendorsMinutes(int minutesAgo, bool expired)
    {
        var pinCode = SavePinCode(minutesAgo);

        if (expired)
        {
            var refusal = Refusal(pinCode.Token);
            Assert.Equal(ResponseCode.ServerError_PhoneRegistrationPinCodeIsUsed, refusal.Response);
            Assert.Contains("expired", refusal.Message);
            Assert.False(Attempt().IsUsed);
        }
        else
        {
            Assert.NotNull(_handler.HandleRegistrationWithCode(_vendorId, _phone, pinCode.Token).Token);
        }
    }

    [Fact]
    public void NumberWithoutPinCodeIsNotFound()
    {
        Assert.Equal(ResponseCode.ServerError_PhoneRegistrationNotFoundByNumber, Refusal("123456").Response);
    }

    [Fact]
    public void ReplacingTokenEndsTheOldSessionAndOpensAnother()
    {
        var account = AdlDatabase.NextNumber().ToString("D8");
        var oldToken = _handler.HandlePhoneRegistrationReplaceToken("none", account);

        var newToken = _handler.HandlePhoneRegistrationReplaceToken(oldToken, account);

        Assert.NotEqual(oldToken, newToken);
        Assert.Null(SessionOf(oldToken));
        Assert.Equal(account, SessionOf(newToken)[0]);
    }

    // Unused PIN codes sent so many minutes ago; with a reset window of 15 minutes, at least 1 minute
    // between codes and at most 3 codes in the window.
    [Theory]
    [InlineData(new[] { 5, 7 }, null)]
    [InlineData(new[] { 5, 7, 20 }, null)]
    [InlineData(new[] { 0, 7 }, ResponseCode.UnderMinimumIntervalBetweenRetries)]
    [InlineData(new[] { 5, 6, 7 }, ResponseCode.MaxRetryCountExceeded)]
    public void PhoneMayRegisterWithinTheRetryRules(int[] minutesAgo, ResponseCode? expected)
    {
        foreach (var minutes in minutesAgo)
        {
            SavePinCode(minutes);
        }

        var exception = Record.Exception(() => _validator.ValidateUserCanRegister(_vendorId, _phone, 15, 1, 3));

        Assert.Equal(expected, (exception as BaseServerException)?.Response);
        Assert.Equal(expected == null, exception == null);
    }

    [Fact]
    public void UsedPinCodesDoNotCountAgainstRegistering()
    {
        foreach (var minutes in new[] { 0, 0, 0 })
        {
            _handler.HandleRegistrationWithCode(_vendorId, _phone, SavePinCode(minutes).Token);
        }

        _validator.ValidateUserCanRegister(_vendorId, _phone, 15, 1, 3);
    }

    // SHA-256 of "abc", in lower-case hex digits.
    [Theory]
    [InlineData("abc", "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", true)]
    [InlineData("abd", "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", false)]
    public void HashIsSha256Hex(string text, string hash, bool expected)
    {
        Assert.Equal(expected, _validator.ValidateHash(text, hash));
    }

    private INumericPinCodeTempToken SavePinCode(int minutesAgo)
    {
        var pinCode = _handler.CreatePinCode(6);
        pinCode.IssueTime = pinCode.IssueTime.AddMinutes(-minutesAgo);
        _handler.SavePinCodeToDB(_vendorId, _phone, pinCode);
        return pinCode;
    }

    private BaseServerException Refusal(string pinCode)
    {
        return Assert.Throws<BaseServerException>(() => _handler.HandleRegistrationWithCode(_vendorId, _phone, pinCode));
    }

    /// <summary> The newest PIN code sent to the test's phone. </summary>
    private IPhoneNumberRegistrationAttemptData Attempt()
    {
        return _handler.GetAllRegistrationsByPhoneNumbersRows(_vendorId, _phone)[0];
    }

    /// <returns>the session's account and registration id, or null when there is no session</returns>
    private static object[] SessionOf(string token)
    {
        var account = AdlDatabase.Column("SELECT Account FROM UserSessionTokenTbl WHERE Token = @token", ("@token", token));
        if (account.Count == 0)
        {
            return null;
        }

        var registrationId = AdlDatabase.Execute("SELECT PhoneNumberRegistrationId FROM UserSessionTokenTbl WHERE Token = @token", ("@token", token));
        return new[] { account[0] is DBNull ? null : account[0], registrationId is DBNull ? null : registrationId };
    }
}
