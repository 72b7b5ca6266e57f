using Xunit;

// The windows of one test run on that test's thread; tests must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
