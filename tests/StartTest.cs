extern alias Start;
using System.IO;
using Xunit;
using API = Start::Common.API;

/// <summary>
/// Start の Common.API による ini の読み書き
/// </summary>
public class StartTest
{
	[Fact]
	public void IniRoundTrip()
	{
		API.WritePrivateProfileString("Test", "Name", "ｶﾌﾞ株 chart");
		API.WritePrivateProfileString("test", "Count", "12");
		Assert.Equal("ｶﾌﾞ株 chart", API.GetPrivateProfileString("TEST", "name", "x"));
		Assert.Equal(12, API.GetPrivateProfileInt("Test", "Count", 0));
		Assert.Equal("none", API.GetPrivateProfileString("Test", "Missing", "none"));
		Assert.Equal(7, API.GetPrivateProfileInt("Missing", "Count", 7));
	}
}
