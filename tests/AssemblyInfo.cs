// Converters made at the same time race to write the licence's first-use file when it is new, so
// test classes must not run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
