/*
 * Stand-in for PokerSpot.exe, the outside program that the main window restarts after it writes
 * config.ini. It reads config.ini from its own folder, prints the margin and each screen's tables,
 * and then keeps running until it is killed, as the main window expects.
 */
string path = Path.Combine(AppContext.BaseDirectory, "config.ini");
if (!File.Exists(path))
{
    Console.WriteLine($"config.ini not found in {AppContext.BaseDirectory}");
}
else
{
    string section = "";
    foreach (string raw in File.ReadAllLines(path))
    {
        string line = raw.Trim();
        if (line.StartsWith('[') && line.EndsWith(']'))
            section = line[1..^1];
        else if (line.Split('=', 2) is [var key, var value])
            Console.WriteLine(section == "General" ? $"{key.Trim()}: {value.Trim()}" : $"{section}: {value.Trim()} {key.Trim().ToLowerInvariant()}");
    }
}

Thread.Sleep(Timeout.Infinite);
