/*
 * Opens the Revit project named by the first argument and prints four lists to the console: each
 * sheet with every parameter's name and value, each schedule with its column headings in field
 * order, each legend with its scale, and each project parameter with its type, instance or type
 * binding, shared flag and categories. All reading goes through a RevitDocument wrapper around the
 * opened document, and nothing is written back.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using RaldeRio;
using RaldeRio.Revit;

namespace RaldeRioExample
{
    /// <summary>
    /// Prints a project's sheets, schedules, legends and project parameters: RaldeRioExample PROJECT_FILE
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Document document = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(args[0]);
            RevitDocument project = new RevitDocument(document);

            Console.WriteLine("Sheets:");
            foreach (ViewSheet sheet in project.ViewSheets)
            {
                Console.WriteLine("  " + sheet.Name + string.Concat(sheet.Parameters.Cast<Parameter>().Select(p => ", " + p.Definition.Name + " = " + p.GetParameterValue())));
            }
            Console.WriteLine("Schedules:");
            foreach (ViewSchedule schedule in project.ViewSchedules)
            {
                Console.WriteLine("  " + schedule.Name + ": " + string.Join(", ", schedule.Definition.GetFieldOrder().Select(id => schedule.Definition.GetField(id).ColumnHeading)));
            }
            Console.WriteLine("Legends:");
            foreach (View legend in project.ViewLegends)
            {
                // A legend with Scale 50 prints as "(1 : 50)".
                Console.WriteLine("  " + legend.Name + " (1 : " + legend.Scale + ")");
            }
            Console.WriteLine("Project parameters:");
            foreach (ProjectParameterInfo info in project.GetParameterInfos())
            {
                Console.WriteLine("  " + info.Name + " (" + info.Type + ", " + (info.IsInstance ? "instance" : "type") + (info.IsShared ? ", shared" : "") + "): " + string.Join(", ", info.Categories.Select(c => c.Name)));
            }
        }
    }
}
