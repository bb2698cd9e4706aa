// Starts the stand-ins of this folder, for the README's start command:
// SqlServer.cs on 127.0.0.1:14338 and DeviceCareApi.cs on http://127.0.0.1:8081/.
string dir = AppContext.BaseDirectory;
new Thread(() => SqlServer.Run(Path.Combine(dir, "Bruger.json"), 14338)).Start();
DeviceCareApi.Run(Path.Combine(dir, "DeviceCare.json"), "http://127.0.0.1:8081/");
