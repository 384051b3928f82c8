using Xunit;

// Test classes run one after another: drawing text from two threads at once crashes libgdiplus under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
