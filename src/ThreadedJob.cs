using System.Threading;

/// <summary>
/// Runs ThreadFunction on a worker thread. Update is polled from the caller's thread and calls
/// OnFinished there once the work is done.
/// </summary>
public class ThreadedJob
{
	private bool isDone = false;
	private bool finishedCalled = false;
	private object handle = new object();
	private Thread thread = null;

	public bool IsDone
	{
		get
		{
			lock (handle)
			{
				return isDone;
			}
		}
		set
		{
			lock (handle)
			{
				isDone = value;
			}
		}
	}

	public virtual void Start()
	{
		thread = new Thread(Run);
		thread.Start();
	}

	protected virtual void ThreadFunction() { }

	protected virtual void OnFinished() { }

	public virtual bool Update()
	{
		if (!IsDone)
		{
			return false;
		}
		if (!finishedCalled)
		{
			finishedCalled = true;
			OnFinished();
		}
		return true;
	}

	private void Run()
	{
		ThreadFunction();
		IsDone = true;
	}
}
