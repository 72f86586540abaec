using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzScratch8
{
    readonly ITestOutputHelper output;
    public ZzScratch8(ITestOutputHelper o) { output = o; }
    [Fact]
    public void Run()
    {
        using var host = new GameHost();
        host.SignIn();
        Console.WriteLine("=====TAP1");
        Engine.Tap("UIRoot/Default/HomeMainPlane(Clone)/BubbleHbItem");
        Console.WriteLine("=====TAP2");
        Engine.Tap("UIRoot/Default/HbNewAwardPanel(Clone)/main_image/open_button");
        Console.WriteLine("=====WAIT");
        for (int i = 0; i < 20; i++) { Console.WriteLine("step " + i); Engine.Step(); }
        Console.WriteLine("=====SCREEN");
        output.WriteLine(Engine.Screen());
    }
}
