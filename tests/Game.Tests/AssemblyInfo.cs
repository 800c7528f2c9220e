// One scene at a time: the engine stand-in holds a single scene registry.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
