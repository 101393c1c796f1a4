using Xunit;

// The tests share process-wide state (the PATH the Word stand-in reads, the web proxy, the UI
// thread), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
