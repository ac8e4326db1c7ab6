// Stand-in for the room server that AppPhone1 calls, on 127.0.0.1:13000: it keeps each
// numbered output on or off. turnOn?number=N and turnOff?number=N switch output N, status?number=N
// reports it; each replies "output N: on" or "output N: off".
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;

Dictionary<string, bool> outputs = new Dictionary<string, bool>();
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:13000/");
listener.Start();
Console.WriteLine("Room server on http://127.0.0.1:13000/");

while (true)
{
    HttpListenerContext context = listener.GetContext();
    string command = context.Request.Url.AbsolutePath.Trim('/');
    string number = context.Request.QueryString["number"] ?? "";
    if (command == "turnOn") outputs[number] = true;
    if (command == "turnOff") outputs[number] = false;
    bool on;
    outputs.TryGetValue(number, out on);
    string reply = "output " + number + ": " + (on ? "on" : "off");
    Console.WriteLine(command + " -> " + reply);
    byte[] body = Encoding.UTF8.GetBytes(reply);
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}
