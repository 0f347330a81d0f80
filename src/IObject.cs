/*
 * Disposable object contract that also requires a Reset method.
 */
using System;
public interface IObject:IDisposable
{
	void Reset();
}
