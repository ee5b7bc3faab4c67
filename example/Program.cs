// Example host: does the Unity host's part for the game's scripts, and no more. Unity is not here, so it
// builds the objects of the scenes that the scripts load (Scenes.cs) and turns typed lines from standard
// input into the clicks, keys, frames and physics contacts that Unity would deliver (Host.cs).
// Start: dotnet run --project example (or < session.txt)
new Host().Run(System.Console.In);
