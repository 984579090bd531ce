// Console example: builds the scene, then reads one command a line from standard input and prints
// a status line after each (see DemoScene.Run).
using System;

var scene = new DemoScene();
// In the engine the scene's first frame has run before a press or an animation event reaches a script.
scene.Run("frames 1");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0)
    {
        continue;
    }
    try
    {
        scene.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
    Console.WriteLine(scene.Status());
}
