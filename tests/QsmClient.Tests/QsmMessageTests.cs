/*
 * Checks that QsmMessage looks messages up by the code's decimal text, for int and uint alike, and
 * gives an empty string for an unlisted code.
 */
using System.Collections.Generic;
using QsmClientLibrary;
using Xunit;

public class QsmMessageTests
{
    [Fact]
    public void CodesAreLookedUpAsDecimalStringsAndUnknownOnesAreEmpty()
    {
        QsmMessage.SetMessage(new Dictionary<string, string> { { "21", "session" } });
        Assert.Equal("session", QsmMessage.Get(21));
        Assert.Equal("session", QsmMessage.Get(21u));
        Assert.Equal("", QsmMessage.Get(94));
    }
}
