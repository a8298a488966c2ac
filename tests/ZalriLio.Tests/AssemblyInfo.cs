using Xunit;

// Windows Forms under Mono shares one X connection; windows and the clipboard on parallel threads
// miss each other's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
