/*
 * Builds an 800 by 600 form around a docked ImageViewWithTools, loads the optional path, assigns
 * console-printing delegates to the viewer's callbacks, then enters the message loop. The helpers
 * below turn line maps, selections and event arguments into readable text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImgView;

// Example host: a window holding ImageViewWithTools that shows the image file named on the command
// line and writes one console line for each event the control forwards. Enter finishes a polygon.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var viewer = new ImageViewWithTools { Dock = DockStyle.Fill };
        // KeyPreview lets the form see key presses before the focused viewer does, which is what
        // lets the KeyDown handler below catch Enter.
        var form = new Form { Text = "ImgView example", ClientSize = new Size(800, 600), KeyPreview = true };
        form.Controls.Add(viewer);
        form.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) viewer.SetPointToLineEnd(); };
        // Without an argument the window opens with no image; only the first argument is used.
        if (args.Length > 0) viewer.imageView.SetImagePath(args[0]);

        // The three selection callbacks share Print, which writes the event name, the selection
        // type and the described value on one line.
        viewer.AddSelectionEvent = (type, value) => Print("AddSelectionEvent", type, value);
        viewer.SelectionChangedEvent = (type, value) => Print("SelectionChangedEvent", type, value);
        viewer.AddSelectionEndEvent = (type, value) => Print("AddSelectionEndEvent", type, value);
        viewer.OnAddLineX = e => Console.WriteLine($"OnAddLineX {e.AbsolutePoint}");
        viewer.OnAddLineY = e => Console.WriteLine($"OnAddLineY {e.AbsolutePoint}");
        viewer.OnAddLineXEnd = (id, value) => Console.WriteLine($"OnAddLineXEnd {id}: {value}");
        viewer.OnAddLineYEnd = (id, value) => Console.WriteLine($"OnAddLineYEnd {id}: {value}");
        viewer.OnLineXChanged = lines => Console.WriteLine($"OnLineXChanged {Lines(lines)}");
        viewer.OnLineYChanged = lines => Console.WriteLine($"OnLineYChanged {Lines(lines)}");
        viewer.AddCoordPointEndEvent = point => Console.WriteLine($"AddCoordPointEndEvent {point}");
        viewer.OnPointMove = point => Console.WriteLine($"OnPointMove {point}");

        Application.Run(form);
    }

    /// <summary>
    /// Formats a line map as id: position pairs, so a map holding 1 to 20 and 2 to 35.5 prints as
    /// "1: 20, 2: 35.5".
    /// </summary>
    static String Lines(Dictionary<int, float> lines) => String.Join(", ", lines.Select(l => $"{l.Key}: {l.Value}"));

    static void Print(String name, SelectionType type, Object value) => Console.WriteLine($"{name} {type} {Describe(value)}");

    /// <summary>The absolute coordinates a selection, its event data or a list of them carry.</summary>
    static String Describe(Object value)
    {
        switch (value)
        {
            case PointEventArgs e: return e.AbsolutePoint.ToString();
            case RectangleEventArgs e: return e.AbsoluteRectangle.ToString();
            case LineEventArgs e: return String.Join(" ", e.AbsolutePoints);
            case PointSelection s: return s.AbsolutePointF.ToString();
            case RectangularSelection s: return s.AbsoluteRectangleF.ToString();
            case BrushSelection s: return String.Join(" ", s.AbsolutePointFs);
            // Any other sequence is described element by element through this same method, so a
            // list of selections prints as [a; b].
            case IEnumerable list: return "[" + String.Join("; ", list.Cast<Object>().Select(Describe)) + "]";
            // Anything else falls back to ToString; a null value yields null, which the
            // interpolation in Print writes as nothing.
            default: return value?.ToString();
        }
    }
}
