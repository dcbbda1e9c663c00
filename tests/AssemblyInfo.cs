// Every PresentationConverter resets the shared temp folder selvorix_presentations when it is made,
// so test classes must not run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
