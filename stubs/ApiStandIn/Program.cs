// Plain stand-in of the time-recording backend, not a rebuild of it: started with
// `dotnet run --project stubs/ApiStandIn -- --urls http://127.0.0.1:PORT`. StandInApp holds the rules.
var app = ApiStandIn.StandInApp.Build(args);
app.Run();
