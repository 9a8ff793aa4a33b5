/*
 * Parameterless delegate for the OnFinish COM event, matched to the interop type by its
 * TypeIdentifier.
 */
using System.Runtime.InteropServices;

namespace interop.optimal1dx
{
	[TypeIdentifier("7F5AF484-52C5-4665-AC4E-40CDED583484", "interop.optimal1dx._ICut1DXEvents_OnFinishEventHandler")]
	public delegate void _ICut1DXEvents_OnFinishEventHandler();
}
