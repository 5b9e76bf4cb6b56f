/*
 * Runs the SimpleRobot and SimServer programs as dotnet child processes and checks the lines they
 * print. Start runs a dll from the test output folder with its output redirected, and Line reads
 * one line from it. Each test kills the processes it started in finally.
 */
using System.Diagnostics;
using Xunit;

// One class: the server's port 9386 is fixed, and xunit runs one class's tests one at a time.
public class SimpleRobotTests
{
    static Process Start(string program, string args = "") =>
        Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, program)}.dll {args}") { RedirectStandardOutput = true });

    /// <summary>
    /// WaitAsync fails the test after 20 seconds, so a process that prints nothing cannot hang the
    /// run.
    /// </summary>
    static Task<string> Line(Process process) => process.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(20));

    [Theory]
    [InlineData("/s", "Expected an even number of arguments")]
    [InlineData("/x localhost", "Invalid argument /x")]
    [InlineData("/s localhost", "Connection refused")]
    public async Task MistakesAreReported(string args, string message)
    {
        using Process robot = Start("SimpleRobot", args);
        try { Assert.StartsWith("An exception occurred: " + message, await Line(robot)); }
        finally { robot.Kill(); }
    }

    [Fact]
    public async Task RobotJoinsEquipsAndFights()
    {
        using Process server = Start("SimServer");
        Process robot = null;
        try
        {
            // The server prints this line once it is listening, so the robot started next can
            // connect.
            await Line(server);
            robot = Start("SimpleRobot", "/s localhost");
            Assert.Equal("Robot ID is 1", await Line(robot));
            Assert.Equal("Robot has $1000 to spend on equipment", await Line(robot));
            Assert.Equal("Robot has $666 remaining after purchasing equipment", await Line(robot));
            string shot = await Line(server);
            // The server gives ID 1 to its first robot and fires only at full charge, 2 seconds
            // after the robot enters at 50 a second.
            Assert.StartsWith("Robot 1 (Dumb Robot C# of Jamie) fires", shot);
            Assert.EndsWith("throttle 100", shot);
        }
        finally
        {
            server.Kill();
            robot?.Kill();
        }
    }
}
