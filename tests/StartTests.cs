/*
 * Runs the start's entry point on scripted input. "mouse 1" and a bare "wait" lack numbers, so
 * they are reported like unknown lines, while "wait 0.1" prints a status line.
 */
using System;
using System.IO;
using Xunit;

public class StartTests {
	[Fact]
	public void UnknownLinesAreReportedAndTheStartGoesOn() {
		Game.Load();
		Console.SetIn(new StringReader("hello world\nmouse 1\nwait\nwait 0.1\n"));
		typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		Assert.Contains("? hello world", Game.printed.ToString());
		Assert.Contains("? mouse 1\n? wait\n", Game.printed.ToString());
		Assert.Contains(" gameplay foot ", Game.printed.ToString());
	}
}
