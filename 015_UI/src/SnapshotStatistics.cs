using System;
using System.IO;
using System.Xml;
using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;

/// <summary>
/// The program's engine host: the project's two data sources, their package sources, and the
/// comparisons, loads and snapshots run on the host's thread.
/// </summary>
internal class SnapshotStatistics : EngineHost
{
	private DataSource leftSource;
	private DataSource rightSource;
	private IPackageSource leftPackages;
	private IPackageSource rightPackages;
	private XmlDocument comparisonLog;
	/// <summary>
	/// Raised by CancelComparison; a background comparison stops once it sees another value.
	/// </summary>
	private int comparisonGeneration;

	public void SetDataSources(DataSource left, DataSource right)
	{
		lock (this)
		{
			leftSource = left;
			rightSource = right;
			leftPackages = null;
			rightPackages = null;
		}
	}

	/// <summary>
	/// Opens both data sources and reads their package lists.
	/// </summary>
	public void Refresh()
	{
		DataSource left, right;
		lock (this)
		{
			left = leftSource;
			right = rightSource;
		}
		IPackageSource l = OpenSource(left);
		IPackageSource r = OpenSource(right);
		lock (this)
		{
			leftPackages = l;
			rightPackages = r;
		}
	}

	private IPackageSource OpenSource(DataSource source)
	{
		if (source == null)
		{
			return null;
		}
		IPackageSource packages = source.GetPackageSource();
		InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			packages.LoadPackageInformation();
			return true;
		}));
		return packages;
	}

	public IPackageSource GetLeftPackageSource()
	{
		lock (this)
		{
			return leftPackages;
		}
	}

	public IPackageSource GetRightPackageSource()
	{
		lock (this)
		{
			return rightPackages;
		}
	}

	public IPackageSource CreateServerSource(ConnectionProperties connection)
	{
		return (IPackageSource)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.CreateSqlServerSource(connection);
			return true;
		}));
	}

	public IPackageSource CreateSnapshotSource(string fileName)
	{
		return (IPackageSource)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.CreateSqlServer2000Snapshot(fileName);
			return true;
		}));
	}

	public IStructuredStorageFileSource CreateFileSource(StructuredStorageFiles files)
	{
		return (IStructuredStorageFileSource)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			IStructuredStorageFileSource source = State.Engine.CreateSqlServer2000StructuredStorageFileSource();
			source.StorageFiles = files;
			item.result = source;
			return true;
		}));
	}

	/// <summary>
	/// Compares, in the background, every package of the list that both sides hold (quickly, when
	/// the comparison mode is not 0); each result goes to the callback as a ComparisonRequest.
	/// </summary>
	public void Compare(PackageBindingList list, ComparisonMode mode, CallbackHandler callback, ProjectOptions filter)
	{
		if (list == null)
		{
			return;
		}
		int generation;
		lock (this)
		{
			generation = comparisonGeneration;
		}
		foreach (ComparisonItem pair in list)
		{
			if (!pair.HasLeftVersion() || !pair.HasRightVersion() || pair.GetCachedResult() != null)
			{
				continue;
			}
			IPackageVersion left = pair.GetLeftVersion(mode);
			IPackageVersion right = pair.GetRightVersion(mode);
			ComparisonItem item = pair;
			WorkItem2 work = new WorkItem2(this, new TaskMethod(delegate(WorkItem w)
			{
				lock (this)
				{
					if (generation != comparisonGeneration)
					{
						return true;
					}
				}
				ComparisonRequest request = new ComparisonRequest(item, left, item, right);
				w.result = request;
				request.Result = State.ComparisonFactory.Compare(left, right, false);
				return true;
			}));
			work.callback = callback;
			Enqueue(work);
		}
		WorkItem2 done = new WorkItem2(this, new TaskMethod(delegate(WorkItem w)
		{
			return true;
		}));
		done.callback = new CallbackHandler(delegate(object result, Exception error)
		{
			ComparisonApp.RaiseComparisonCompleted();
		});
		Enqueue(done);
	}

	/// <summary>
	/// Loads and compares the two selected versions in the background; the callback gets the
	/// ComparisonRequest with its result.
	/// </summary>
	public void LoadPackages(ComparisonItem leftPackage, IPackageVersion leftVersion, ComparisonItem rightPackage, IPackageVersion rightVersion, ProjectOptions filter, CallbackHandler callback, int index)
	{
		ComparisonRequest request = new ComparisonRequest(leftPackage, leftVersion, rightPackage, rightVersion);
		request.IsRealtime = true;
		WorkItem2 work = new WorkItem2(this, new TaskMethod(delegate(WorkItem w)
		{
			w.result = request;
			request.Result = State.ComparisonFactory.Compare(leftVersion, rightVersion, false);
			return true;
		}));
		work.callback = callback;
		EnqueueWithTimeout(work, 5000);
	}

	public IComparisonResult ComparePackages(ComparisonItem leftPackage, IPackageVersion leftVersion, ComparisonItem rightPackage, IPackageVersion rightVersion, ProjectOptions filter)
	{
		return (IComparisonResult)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.ComparisonFactory.Compare(leftVersion, rightVersion, false);
			return true;
		}));
	}

	/// <summary>
	/// Stops the background comparison: queued pairs not yet started are skipped.
	/// </summary>
	public void CancelComparison()
	{
		lock (this)
		{
			comparisonGeneration++;
		}
	}

	public void ClearErrors()
	{
		if (State.Engine != null)
		{
			State.Engine.Messages.Clear();
		}
	}

	public void SetComparisonLog(XmlDocument log)
	{
		comparisonLog = log;
	}

	/// <summary>
	/// The engine's filters as XML, for the project file.
	/// </summary>
	public string GetFilterXml()
	{
		return (string)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.Filters.ToXml();
			return true;
		}));
	}

	/// <summary>
	/// Sets the engine's filters from a project's filter XML; null resets them.
	/// </summary>
	public void SetFilterXml(XmlNode filters)
	{
		InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			if (filters == null)
			{
				State.Engine.Filters.Reset();
			}
			else
			{
				State.Engine.Filters.LoadFromXml(new XmlNodeReader(filters));
			}
			return true;
		}));
	}

	public System.Collections.IList GetFilterableTypes()
	{
		return (System.Collections.IList)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.Filters.GetKnownStandardFilterableTypes();
			return true;
		}));
	}

	public TypeFilterableProperties GetFilterableProperties(Type type)
	{
		return (TypeFilterableProperties)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.Filters.GetFilterablePropertiesFor(type);
			return true;
		}));
	}

	public FilterAction GetFilterAction(Type type, string property)
	{
		return (FilterAction)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.Filters.GetFilterForType(type).GetFilterAction(property);
			return true;
		}));
	}

	public void SetFilterAction(Type type, string property, FilterAction action)
	{
		InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			State.Engine.Filters.GetFilterForType(type).SetFilterAction(property, action);
			return true;
		}));
	}

	public DtsEngineOptions GetEngineOptions()
	{
		return (DtsEngineOptions)InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			item.result = State.Engine.Options;
			return true;
		}));
	}

	public void SetEngineOptions(DtsEngineOptions options)
	{
		InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			State.Engine.Options = options;
			return true;
		}));
	}

	public Stream GetManifestResourceStream(string name)
	{
		return GetType().Assembly.GetManifestResourceStream(name);
	}

	/// <summary>
	/// Hands the side's snapshot (if that side is one) to the callback.
	/// </summary>
	public void Execute(SnapshotScope scope, PackageBindingList list, ProjectOptions filter, SnapshotCallback callback)
	{
		IPackageSource source = scope == SnapshotScope.Left ? GetLeftPackageSource() : scope == SnapshotScope.Right ? GetRightPackageSource() : null;
		callback(this, new SnapshotResultArgs(source as Sql2000Snapshot));
	}

	/// <summary>
	/// Creates a snapshot file of one side's server (0 left, 1 right) on the host's thread.
	/// </summary>
	public void ExecuteOnSide(int side, string path, ExtractionCallback callback, StatusEventHandler status)
	{
		IServer server = (side == 0 ? GetLeftPackageSource() : GetRightPackageSource()) as IServer;
		if (server == null)
		{
			throw new ArgumentException();
		}
		InvokeDelegate(new TaskMethod(delegate(WorkItem item)
		{
			Sql2000Snapshot snapshot = State.Engine.CreateSqlServer2000Snapshot(path);
			ExtractionJob job = new ExtractionJob(snapshot);
			callback(this, new ExtractionResultArgs(job));
			job.Status = status;
			snapshot.Create(State.Engine, server);
			return true;
		}));
	}

	/// <summary>
	/// Counts the engine's messages logged between the two times: all of them, the informational
	/// ones, and the errors.
	/// </summary>
	public void GetCounts(out int seen, out int expanded, out int errors, DateTime from, DateTime to)
	{
		seen = expanded = errors = 0;
		Messages messages = State.Engine.Messages;
		lock (messages.SyncRoot)
		{
			foreach (Message m in messages)
			{
				if (m.Time < from || m.Time > to)
				{
					continue;
				}
				seen++;
				if (m.Severity <= MessageSeverity.Information)
				{
					expanded++;
				}
				else if (m.Severity >= MessageSeverity.NonCriticalError)
				{
					errors++;
				}
			}
		}
	}

	/// <summary>
	/// The engine's messages logged between the two times.
	/// </summary>
	public System.Collections.IList GetMessages(DateTime from, DateTime to)
	{
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		Messages messages = State.Engine.Messages;
		lock (messages.SyncRoot)
		{
			foreach (Message m in messages)
			{
				if (m.Time >= from && m.Time <= to)
				{
					list.Add(m);
				}
			}
		}
		return list;
	}
}
