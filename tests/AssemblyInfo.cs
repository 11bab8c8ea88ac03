// The tests share the engine's static state (scene, time, input), so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
