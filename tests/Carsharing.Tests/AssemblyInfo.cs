using Xunit;

// Tests share static state (Consts, Application.Current, DependencyService).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
