// Starts ZensaVik on the phone-platform stand-in and reads the user's touches from stdin, one a line.
using System;
using ZensaVik.Host;

var api = "http://127.0.0.1:5080/";
for (var i = 0; i < args.Length - 1; i++)
    if (args[i] == "--api")
        api = args[i + 1];
var phone = Phone.Start(api, Console.WriteLine);
Console.Write(phone.Screen());
string line;
while (!phone.Said.Contains("quit") && (line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim() == "")
        continue;
    try
    {
        Console.Write(phone.Do(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
