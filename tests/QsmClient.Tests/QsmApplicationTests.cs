/*
 * Tests the IxdaRex QsmApplication wrapper that the menu window calls. It covers terminal
 * registration by volume serial, the current-status fields it fills, and the text it gives for an
 * error code that has no message.
 */
using IxdaRex;
using QsmClientLibrary;
using Xunit;

public class QsmApplicationTests : ServerTest
{
    [Fact]
    public void RegisteringATerminalKeepsTheAccount()
    {
        QsmApplication app = new QsmApplication();
        string vol = app.getVolumeSerial();
        // A non-empty password means the registration succeeded.
        Assert.False(string.IsNullOrEmpty(app.registVol("user1", vol, "someone@host")));
        app.saveAccountInfo("user1", vol);
        Assert.Equal("user1", app.readAccountInfo());
    }

    [Fact]
    public void CurrentStatusFillsTheDatesAndBrowser()
    {
        // The login is authenticated before the status query, whose last-auth date must then be
        // non-empty.
        Registered("user2", "pass2");
        Assert.Equal(0, Call(cb => Operation().auth(false, cb)).Status);
        QsmApplication app = new QsmApplication();
        string vol = app.getVolumeSerial();
        app.registVol("user2", vol, "someone@host");

        Assert.Equal(0, app.getCurrentStatus("user2", vol, "someone@host"));
        Assert.Equal(System.DateTime.Today.ToString("yyyy-MM-dd"), app.QSM_REGISTERD_DATE);
        Assert.NotEqual("", app.QSM_LAST_AUTH_DATE);
        Assert.Equal(QsmClient.USERAGENT, app.QSM_BROWSER_YOU_USE);
    }

    [Fact]
    public void ErrorMessageFallsBackForACodeWithNoText()
    {
        // Code 999 has no message text, so the fallback text is returned with the code in
        // brackets.
        Assert.Equal("想定外のエラーが発生しました [999]", new QsmApplication().getErrorMessage(999));
    }
}
