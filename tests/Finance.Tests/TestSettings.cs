using Xunit;

// The tests set the static HttpContext.Current and application state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
