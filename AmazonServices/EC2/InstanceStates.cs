/*
 * Names the states an instance can report, each with a fixed numeric code.
 */
namespace Amazon.Services.EC2
{
    public enum InstanceStates
    {
        Pending = 0,
        Running = 16,
        ShuttingDown = 32,
        Terminated = 48,
    }
}
