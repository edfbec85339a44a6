using System.Runtime.CompilerServices;

// The tests drive the add-in's internal view models and helpers.
[assembly: InternalsVisibleTo("JalratorProfitOfficeAnalysis.Tests")]
