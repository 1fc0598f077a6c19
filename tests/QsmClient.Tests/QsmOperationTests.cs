/*
 * Runs each QsmOperation2 call, and the older QsmOperation flow, against the test server. Every
 * operation goes through Call, so its callback result can be checked synchronously. Most tests
 * first register with Registered, which stores the key under the test's own application folder,
 * and later Operation() instances read that key back. Replies are checked by status and by the
 * type of Value: a string list whose second item is the login, a string dictionary, or a plain
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QsmClientLibrary;
using Xunit;

public class QsmOperationTests : ServerTest
{
    [Fact]
    public void RegistrationStoresTheKeyAndCommits()
    {
        QsmOperation2 op = Operation();
        QsmCallbackMessage msg = Call(cb => op.init("user1", "pass1", "pc", QsmOwnershipClassification.COMPANY, QsmDeviceType.DESKTOP, false, cb));
        Assert.Equal(0, msg.Status);
        // Value is a list whose second item is the login that registered.
        Assert.Equal("user1", ((List<string>)msg.Value)[1]);
        // In single-user mode the key file lies directly in qsmdata and is named after the
        // customer code.
        Assert.True(File.Exists(Path.Combine(AppDir, "qsmdata", "qsm_C001.dat")));
    }

    [Fact]
    public void SharedTerminalRegistersAndAuthenticatesWithALogin()
    {
        QsmOperation2 op = Operation();
        // A shared terminal's reply list holds only one item. Later authentication names a login,
        // here a different user from the one that registered.
        QsmCallbackMessage msg = Call(cb => op.init("user1", "pass1", "pc", QsmOwnershipClassification.PERSONAL, QsmDeviceType.NOTEPC, true, cb));
        Assert.Equal(0, msg.Status);
        Assert.Single((List<string>)msg.Value);
        Assert.Equal(0, Call(cb => Operation().auth("user2", "pass2", true, cb)).Status);
    }

    [Fact]
    public void AuthenticationWithTheStoredKeyLoadsTheServerMessages()
    {
        Registered();
        // A fresh Operation() is given no login, so it authenticates from the key file that the
        // registration left.
        QsmCallbackMessage msg = Call(cb => Operation().auth(false, cb));
        Assert.Equal(0, msg.Status);
        Assert.Equal("user1", ((List<string>)msg.Value)[1]);
        // Authentication also loads the server's message texts into QsmMessage, as the
        // SHARE_MISMATCH text shows.
        Assert.Equal("This terminal's key does not match the server.", QsmMessage.Get(QsmError.SHARE_MISMATCH));
    }

    [Fact]
    public void AuthenticationWithLoginAndPassword()
    {
        Registered();
        QsmCallbackMessage msg = Call(cb => Operation().auth("user2", "pass2", false, cb));
        Assert.Equal(0, msg.Status);
        Assert.Equal("user2", ((List<string>)msg.Value)[1]);
    }

    [Fact]
    public void VersionOneFlowsRegisterAndAuthenticate()
    {
        // The first version carries the customer code in the URL's query string rather than as a
        // separate argument.
        QsmOperation op = new QsmOperation(new QsmClient(App, Url + "?cid=" + Cid));
        Assert.Equal(0, Call(cb => op.init("user1", "pass1", false, cb)).Status);
        QsmCallbackMessage msg = Call(cb => new QsmOperation(new QsmClient(App, Url + "?cid=" + Cid)).auth(false, cb));
        Assert.Equal(0, msg.Status);
        Assert.Equal("user1", ((List<string>)msg.Value)[1]);
        // Nothing listens on port 1, and an unreachable server yields the generic NG status rather
        // than a server code.
        Assert.Equal(QsmStatus.NG, Call(cb => new QsmOperation(new QsmClient(App, "http://localhost:1/auth.php")).auth(false, cb)).Status);
    }

    [Fact]
    public void StartingAnApplicationStopsAtTheLicence()
    {
        QsmOperation2 op = Registered();
        // ERR_NOT_LICENSED is defined as QsmError.NO_USABLE_APL, the same code that the
        // availability query below returns.
        Assert.Equal(QsmStatus.ERR_NOT_LICENSED, Call(cb => op.startApplication(cb, "QuasaLin-Apl", false)).Status);
        Assert.Equal(QsmError.NO_USABLE_APL, Call(cb => op.getAvailableApplication(false, cb)).Status);
    }

    [Fact]
    public void ConnectServiceInfoGivesTheApplicationsOptions()
    {
        QsmOperation2 op = Registered();
        QsmCallbackMessage msg = Call(cb => op.getConnectServiceInfo(cb, "QuasaLin-Apl", false));
        Assert.Equal(0, msg.Status);
        Assert.Equal("localhost", ((Dictionary<string, string>)msg.Value)["connect_host"]);
    }

    [Fact]
    public void StartNoticeAndPasswordResetAreAccepted()
    {
        QsmOperation2 op = Registered();
        Assert.Equal(0, Call(cb => op.noticeStartApplication(cb, "QuasaLin-Apl", false)).Status);
        Assert.Equal(0, Call(cb => op.resetPasswd(false, cb)).Status);
    }

    [Fact]
    public void PasswordChangeChecksTheCurrentPassword()
    {
        QsmOperation2 op = Registered("changer", "old-pass");
        // The change requires the current password. The second change restores the old one, so the
        // login ends as it started.
        Assert.Equal(QsmError.PASSWORD_MISMATCH, Call(cb => op.changePasswd(false, "wrong", "new-pass", cb)).Status);
        Assert.Equal(0, Call(cb => op.changePasswd(false, "old-pass", "new-pass", cb)).Status);
        Assert.Equal(0, Call(cb => op.changePasswd(false, "new-pass", "old-pass", cb)).Status);
    }

    [Fact]
    public void PasswordExpiryIsReported()
    {
        QsmOperation2 op = Registered("expired", "pass4");
        // The expiry check for the expired login returns status 66.
        Assert.Equal(66, Call(cb => op.checkPasswdExpire(false, cb)).Status);
    }

    [Fact]
    public void RegisteredVolumeShowsInTheCurrentStatus()
    {
        QsmOperation2 op = Operation();
        // The application name serves as the volume ID, so the volume is unique to this test. On
        // success Value holds the password as a string.
        QsmCallbackMessage msg = Call(cb => op.registVol("user2", App, "someone@host", cb));
        Assert.Equal(0, msg.Status);
        Assert.False(string.IsNullOrEmpty((string)msg.Value));
        msg = Call(cb => op.getCurrentStatus("user2", App, "someone@host", cb));
        // For a registration made today, qsm_registerd_date is today's date in yyyy-MM-dd form.
        Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), ((Dictionary<string, string>)msg.Value)["qsm_registerd_date"]);
        Assert.Equal(QsmError.UNREGISTERED_ID, Call(cb => op.registVol("nobody", App, "someone@host", cb)).Status);
        // A user name in HOST\someone form is accepted as well as someone@host.
        Assert.Equal(0, Call(cb => op.registVol("user2", App, @"HOST\someone", cb)).Status);
        Assert.Equal(0, Call(cb => op.getCurrentStatus("user2", App, @"HOST\someone", cb)).Status);
        QsmOperation2 unreachable = new QsmOperation2(new QsmClient2(App, "http://localhost:1/auth.php", Cid, QsmUserMode.SINGLE));
        Assert.Equal(QsmStatus.NG, Call(cb => unreachable.getCurrentStatus("user2", App, "someone@host", cb)).Status);
    }

    [Fact]
    public void ServerSettingsSaveAndLoad()
    {
        QsmServerSettings saved = new QsmServerSettings(App) { Server = Url, Cid = Cid, Account = "user1" };
        // The data directory is created before save, because a new application name has none yet.
        Directory.CreateDirectory(saved.getDataDirectory());
        Assert.True(saved.save());
        QsmServerSettings loaded = new QsmServerSettings(App);
        Assert.True(loaded.load());
        Assert.Equal(new[] { Url, Cid, "user1" }, new[] { loaded.Server, loaded.Cid, loaded.Account });
        // load returns false when nothing was saved under that application name.
        Assert.False(new QsmServerSettings(App + "-none").load());
    }

    [Fact]
    public void ErrorMessagesComeFromTheSettingsWithAFallback()
    {
        Assert.Equal("パスワードが間違っています", QsmError.getMessage(QsmError.PASSWORD_MISMATCH));
        // Code 0 has no entry of its own and gets the system-error text.
        Assert.Equal("システムエラーです", QsmError.getMessage(0));
    }
}
