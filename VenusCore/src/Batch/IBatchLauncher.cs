/*
 * Runs a command with an argument string and returns an integer result.
 */
namespace VenusCore.Gears.Batch
{
    public interface IBatchLauncher
    {
        int Run(string command, string args);
    }
}
