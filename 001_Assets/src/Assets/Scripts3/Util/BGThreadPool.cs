using System.Threading;

public class BGThreadPool
{
	/// <summary>
	/// Inits the Thread pool to specified min and max min being 1
	/// </summary>
	/// <param name="workerThreads">Max Worker Threads.</param>
	/// <param name="completionPortThreads">Max Completion Threads.</param>
	public static void InitThreadPool( int workerThreads, int completionPortThreads )
	{
		// SetMaxThreads returns false and changes nothing if a value is below the processor count
		// or the minimum; that result is ignored here.
		ThreadPool.SetMinThreads(1, 1);
		ThreadPool.SetMaxThreads(workerThreads, completionPortThreads);
	}

	public static void QueueUserWorkItem( WaitCallback callBack )
	{
		ThreadPool.QueueUserWorkItem( callBack );
	}
}
