using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;

using ZalriLio.DtsCompare.Comparison;

/// <summary>
/// The rest of QuickResultCache: the files of quick results. Each file holds a state byte
/// (4 identical, 2 first version needs a password, 1 second version needs a password), then the
/// time it was last used.
/// </summary>
internal partial class QuickResultCache
{
	[Flags]
	private enum CachedState : byte
	{
		None = 0,
		SecondNeedsPassword = 1,
		FirstNeedsPassword = 2,
		Identical = 4
	}

	private partial struct CachedResult
	{
		private CachedState state;

		internal CachedState State
		{
			get { return state; }
		}
	}

	private object Lock
	{
		get { return GetLockFor(this); }
	}

	private IsolatedStorageFile isolatedStorageForMultipleFiles
	{
		get { return storage; }
	}

	private string ContentHash(StringBuilder data)
	{
		return Sha1Hasher.GetInstance(this).ComputeHashHex(data);
	}

	private bool Exists(string filename)
	{
		return ReadState(filename);
	}

	private void SaveAccessTimeTo(Stream stream)
	{
		stream.Seek(1, SeekOrigin.Begin);
		WriteTimestampLeaveOpen(stream);
	}

	private long RetrieveLongFrom(Stream stream)
	{
		return new BinaryReader(stream).ReadInt64();
	}

	private void SaveQuickComparisonResults(string filename, ComparisonResultFlags flags, bool firstNeedsPassword, bool secondNeedsPassword)
	{
		// Only a decided result is worth keeping.
		if ((flags & (ComparisonResultFlags.Identical | ComparisonResultFlags.Different | ComparisonResultFlags.OnlyIn1 | ComparisonResultFlags.OnlyIn2)) == 0)
		{
			return;
		}
		CachedResult result = new CachedResult(
			((flags & ComparisonResultFlags.Identical) != 0 ? CachedState.Identical : CachedState.None)
			| (firstNeedsPassword ? CachedState.FirstNeedsPassword : CachedState.None)
			| (secondNeedsPassword ? CachedState.SecondNeedsPassword : CachedState.None));
		lock (Lock)
		{
			using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None, isolatedStorageForMultipleFiles))
			{
				stream.WriteByte((byte)result.State);
				WriteTimestampLeaveOpen(stream);
			}
		}
	}

	/// <summary>
	/// Removes the quick results of this session.
	/// </summary>
	private void CleanupQuickCache()
	{
		DeleteAllCacheFiles();
	}
}
