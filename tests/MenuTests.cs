using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstStartWritesTheSaveFileWithDefaults()
	{
		string save = new Play().SaveFile();
		Assert.Contains("\"openedLevels\":1", save);
		Assert.Contains("\"one\":[100,200,280,375,400]", save);
		Assert.Contains("\"playerName\":\"No Name\"", save);
	}
}
