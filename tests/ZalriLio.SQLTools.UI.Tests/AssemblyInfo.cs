using Xunit;

// The window tests share one X display and Windows Forms' message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
