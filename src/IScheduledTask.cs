/// <summary>
/// An action waiting in a Scheduler.
/// </summary>
public interface IScheduledTask
{
	void Cancel();
}
