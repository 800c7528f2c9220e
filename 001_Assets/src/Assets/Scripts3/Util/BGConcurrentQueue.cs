/*
 * Wraps a Queue<T> so that every operation holds the same private lock, letting producer and
 * consumer threads share it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class BGConcurrentQueue<T>
{
	Queue<T> queue;
	readonly object syncLock = new object();

	public BGConcurrentQueue()
	{
		queue = new Queue<T>();
	}

	#region Accessors

	public int Count
	{
		get
		{
			lock( syncLock )
				return queue.Count;
		}
	}

	#endregion

	#region Queue interfaces

	/// <summary>
	/// Like Queue&lt;T&gt;, Peek and Dequeue throw InvalidOperationException on an empty queue. A
	/// Count check made just before can be outdated by another thread.
	/// </summary>
	public T Peek()
	{
		lock( syncLock )
			return queue.Peek();
	}

	public void Enqueue(T obj)
	{
		lock( syncLock )
			queue.Enqueue( obj );
	}

	public T Dequeue()
	{
		lock( syncLock )
			return queue.Dequeue();
	}

	public void Clear()
	{
		lock( syncLock )
			queue.Clear();
	}

	/// <summary>
	/// Returns a snapshot in dequeue order, or an empty array when the queue is empty.
	/// </summary>
	public T[] CopyToArray()
	{
		lock( syncLock )
		{
			if( queue.Count == 0 )
			{
				return new T[0];
			}

			T[] res = new T[queue.Count];
			queue.CopyTo( res, 0 );
			return res;
		}
	}

	#endregion
	
	#region Statics

	/// <summary>
	/// Inits a queue from array.
	/// </summary>
	/// <returns>The queue from array.</returns>
	/// <param name="initValues">Init values.</param>
	public static BGConcurrentQueue<T> InitFromArray( IEnumerable<T> initValues )
	{
		var res = new BGConcurrentQueue<T>();
		// A null source yields an empty queue.
		if( initValues == null )
		{
			return res;	
		}
		
		foreach( T val in initValues )
		{
			res.Enqueue( val );
		}
		return res;
	}

	#endregion
}
