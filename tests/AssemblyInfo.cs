using Xunit;

// The game runs on process-wide singletons (the engine stand-in's frame loop, Numer0nSystem, the login
// port 10060): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
