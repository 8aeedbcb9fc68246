using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each test starts the built program with sensor readings on standard input, as README.md describes them.
public class ProgramTests
{
    // Light sensor 2 ranges from 20 to 80 and sensor 3 from 12 to 60: gray = (50 + 36) / 2 = 43.
    private const string Calibration = "2 30 20 80 50 40\n3 16 60 44 12 30\n";

    [Fact]
    public void CalibrationShowsGrayThenStopsWhenReadingsRunOut()
    {
        var (lines, exitCode) = Run(Calibration);

        Assert.Equal(new[]
        {
            "Sensor.SetMode 4 2", "Sensor.SetMode 2 0", "Sensor.SetMode 3 0",
            "Motor.StartSync BC 40 40", "Motor.StartSync BC 40 40", "Motor.StartSync BC 40 40",
            "Motor.StartSync BC 40 40", "Motor.StartSync BC 40 40", "Motor.Stop BC true",
            "LCD.Clear", "LCD.Text 2 40 40 2 43", "Sensor 2: no more readings",
        }, lines);
        // Exit code 1 comes from the stub when a port has no readings left.
        Assert.Equal(1, exitCode);
    }

    [Fact]
    public void LineFollowingSteersByScaledDifference()
    {
        // Sensor 2 reads 20 (scaled 0) and sensor 3 reads 60 (scaled 100): u = -100, so C = 43 + 30, B = 43 - 30.
        // First in the crossing search, then in line() after the turn, the marker and the turn around.
        // Between them, the drive onto the line counts from zero: two steps with 80 and 12, u = 100.
        var (lines, exitCode) = Run(Calibration
            + "2 50 20 10 10 10 10 10 80 80 10 20 10 20\n"
            + "3 48 60 10 10 10 10 10 12 12 12 30 30 50 60\n");

        Assert.Equal(new[]
        {
            "Motor.StartPower C 73", "Motor.StartPower B 13",
            "Motor.StartPower C 13", "Motor.StartPower B 73",
            "Motor.StartPower C 13", "Motor.StartPower B 73",
            "Motor.StartPower C 43", "Motor.StartPower B 43",
            "Motor.StartPower C 73", "Motor.StartPower B 13",
        }, lines.Where(line => line.StartsWith("Motor.StartPower")));
        Assert.Equal("Sensor 3: no more readings", lines.Last());
        Assert.Equal(1, exitCode);
    }

    [Fact]
    public void TrackRunsTheWholeRouteAndCarriesOnlyRedObjects()
    {
        // The track readings and Program.dll are both looked for beside the test assembly.
        var (lines, exitCode) = Run(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "track.txt")));

        // Exit code 0 means the program ended on its own before the track readings ran out.
        Assert.Equal(0, exitCode);
        // Only moves before the first "MoveSync BC 30 -30 170 false" are counted, so identical
        // moves after it are left out.
        Assert.Equal(5, lines.TakeWhile(line => line != "Motor.MoveSync BC 30 -30 170 false").Count(line => line == "Motor.Move Bc 20 50 true"));
        // The grabber opens at the marker and after the one red delivery; it closes only at the red stop.
        Assert.Equal(1, lines.TakeWhile(line => line != "Motor.StartPower BC 15").Count(line => line == "Motor.Move D 50 100 true"));
        Assert.Equal(2, lines.Count(line => line == "Motor.Move D 50 100 true"));
        Assert.Equal(1, lines.Count(line => line == "Motor.Move D -50 100 true"));
        // Six stops, and one more creep past the colour that is neither yellow nor red.
        Assert.Equal(7, lines.Count(line => line == "Motor.StartPower BC 15"));
    }

    private static (string[] Lines, int ExitCode) Run(string readings)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Program.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using (Process program = Process.Start(start))
        {
            program.StandardInput.Write(readings);
            // Closing input ends the stub's read loop; left open, the first sensor read would wait
            // forever.
            program.StandardInput.Close();
            // Output is drained before waiting, so a full pipe cannot block the program from
            // exiting.
            string output = program.StandardOutput.ReadToEnd();
            program.WaitForExit();
            // Dropping empty entries keeps the final newline from adding a blank line.
            return (output.Split('\n', StringSplitOptions.RemoveEmptyEntries), program.ExitCode);
        }
    }
}
