/*
 * Gives the native data struct a static Swap that passes both pointers unchanged to
 * Module1.AssignData.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace NativeStandard
{
	[DebugInfoInPDB, MiscellaneousBits(64), NativeCppClass]
	internal struct NativeDataSwap
	{
		[SpecialName]
		public static unsafe void Swap(NativeDataSwap* left, NativeDataSwap* right)
		{
			Module1.AssignData(left, right);
		}
	}
}
