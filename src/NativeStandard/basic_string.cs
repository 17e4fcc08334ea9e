/*
 * Gives the native block struct a static Swap that passes both pointers unchanged to
 * Module1.AssignBk.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace NativeStandard
{
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	internal struct NativeBlockSwap
	{
		[SpecialName]
		public static unsafe void Swap(NativeBlockSwap* left, NativeBlockSwap* right)
		{
			Module1.AssignBk(left, right);
		}
	}
}
