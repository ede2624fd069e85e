using UnityEngine;
using Xunit;

public class StreamTests
{
	[Fact]
	public void HubReadsTheStreamFileIntoItsGrid()
	{
		Scene.New();
		CSV_Hub hub = Scene.Add<CSV_Hub>();
		hub.csvFile = new TextAsset(Scene.StreamsCsv);
		Scene.Load();

		Assert.Equal(15, hub.lineMax);
		Assert.Equal(3, hub.streamCountTotal);
		Assert.Equal(new[] { 0, 5, 9 }, hub.rowNumber);
		Assert.Equal("2", hub.grid[0, 9]);
		Assert.Equal("-3", hub.grid[4, 9]);
		Assert.Equal("20.9", hub.grid[6, 14]);
	}
}
