using System;
using System.Runtime.Serialization;

using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// The comparison of two package versions: loads both object models and compares them, the
/// package object being the only child. A quick comparison answers from the quick results
/// cache when it can, and keeps no children.
/// </summary>
[Serializable]
internal class PackageVersionComparison : ComparisonResultBase, ISerializable
{
	[NonSerialized]
	private long timeoutTicks;

	internal PackageVersionComparison(ComparisonFactory factory, IPackageVersion version1, IPackageVersion version2, bool quick, long timeoutTicks)
		: base(factory, version1, version2, quick, FilterAction.AlwaysShow)
	{
		if (version1 == null && version2 == null)
		{
			throw new ArgumentNullException("version1, version2");
		}
		this.timeoutTicks = timeoutTicks;
	}

	protected PackageVersionComparison(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

	public override void Compare()
	{
		if (HasAnyResultFlag())
		{
			return;
		}
		IPackageVersion version1 = Value1 as IPackageVersion;
		IPackageVersion version2 = Value2 as IPackageVersion;
		IPackageVersion present = version1 != null ? version1 : version2;
		SetName(present.Name);
		SetComparedValueType(typeof(IPackageVersion).FullName);

		if (version1 == null || version2 == null)
		{
			MarkValueObject();
			if (version1 == null)
			{
				MarkOnlyIn2();
			}
			else
			{
				MarkOnlyIn1();
			}
			if (!IsQuick)
			{
				EnsureChildren().Add(GetFactory().CreateResult(Load(version1), Load(version2), false, FilterAction.AlwaysShow));
			}
			return;
		}

		QuickResultCache cache = GetFactory().GetContext();
		if (IsQuick && cache != null)
		{
			ComparisonResultFlags cached = cache.CompareVersions(version1, version2);
			if ((cached & ComparisonResultFlags.Unknown) == 0)
			{
				SetFlags(cached | ComparisonResultFlags.IsQuickCompare);
				return;
			}
		}

		MarkValueObject();
		IComparisonResult result = GetFactory().CreateResult(Load(version1), Load(version2), IsQuick, FilterAction.AlwaysShow);
		if (!IsQuick)
		{
			EnsureChildren().Add(result);
		}
		if (result.IsIdentical || result.IsIgnored)
		{
			MarkIdentical();
		}
		else if (result.IsComparisonResultUnknown)
		{
			MarkUnknown();
		}
		else
		{
			MarkDifferent();
		}
		if (cache != null)
		{
			cache.StoreResult(version1, version2, Flags);
		}
	}

	private static IWrapper Load(IPackageVersion version)
	{
		return version == null ? null : version.FullLoad(false);
	}
}
