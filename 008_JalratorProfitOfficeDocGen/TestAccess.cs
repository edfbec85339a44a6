using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("JalratorProfitOfficeDocGen.Tests")]
