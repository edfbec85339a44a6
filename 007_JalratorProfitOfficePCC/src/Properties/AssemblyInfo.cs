using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("JalratorProfitOfficePCC.Tests")]
