// The jobs share the program's process-wide state (ServiceLocator.Current, the active project, the
// configuration file), as the program itself does: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
