// The engine stand-in has global state: test cases run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
