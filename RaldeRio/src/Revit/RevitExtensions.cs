/*
 * Extension helpers over the Revit API: they collect elements of a view or category, delete them,
 * find elements by id or name, and check creation results. They also find schedule fields, format
 * parameter values as text, set text size in millimetres, list title blocks and cast Revit sets to
 * typed lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RaldeRio.Revit;
using System.Linq;

namespace RaldeRio.Revit
{
	public static class RevitExtensions
	{
		public static FilteredElementCollector SelectAll(this View view, Document document)
		{
			// The returned collector holds all elements owned by or visible in the view.
			FilteredElementCollector collector = new FilteredElementCollector(document, view.Id);
			return collector;
		}

		public static void DeleteAll(this FilteredElementCollector collector, Document document)
		{
			// Deleting changes the document, so the elements are listed before the first one goes.
			using (IEnumerator<Element> it = collector.ToElements().GetEnumerator())
			{
				while (it.MoveNext())
				{
					Element e = it.Current;

					// Elements without a category are skipped and left in the document.
					if (e.Category == null)
					{
						continue;
					}
					document.Delete(e.Id);
				}
			}
		}

		public static FilteredElementCollector Exclude(this FilteredElementCollector collector, ElementId id)
		{
			List<ElementId> list = new List<ElementId>();
			list.Add(id);
			// Excluding takes a collection, so the single id is wrapped in a one-item list.
			return collector.Excluding(list);
		}

		/// <summary>
		/// http://forums.autodesk.com/t5/revit-api/how-to-get-all-elements-in-a-certain-view/qaq-p/3918824
		/// </summary>
		public static FilteredElementCollector SelectByBuiltInCategory(this View view, Document document, BuiltInCategory category)
		{
			ElementCategoryFilter categoryFilter =
				new ElementCategoryFilter(category);

			FilteredElementCollector collector =
			  new FilteredElementCollector(document, view.Id);
			return collector.WherePasses(categoryFilter);
		}

		public static Element GetElementByID(this Document document, int id)
		{
			return document.GetElement(new ElementId(id));
		}

		public static Element GetElementByName(this Document doc, Type targetType, string targetName)
		{
			Element element = null;
			try
			{
				element = new FilteredElementCollector(doc)
					.OfClass(targetType)
					.FirstOrDefault(e => e.Name.Equals(targetName));
			}
			catch
			{
			}
			return element;
		}

		public static bool IsSuccesfull(this ViewCreationResult result)
		{
			// A null result or any status other than Success gives false.
			if (result.NotNull() && result.Status == CreationStatus.Success)
				return true;
			else
				return false;
		}

		public static bool IsSuccesfull(this ElementCreationStatus result)
		{
			if (result.NotNull() && result.Status == CreationStatus.Success)
				return true;
			else
				return false;
		}

		public static ScheduleField FindSchedulableField(this ViewSchedule schedule, int id)
		{
			ScheduleField field = null;
			ElementId idTarget = new ElementId(id);
			// Walks the fields in display order and returns the first whose parameter id equals
			// the given id, or null when none does.
			foreach (ScheduleFieldId fieldId in schedule.Definition.GetFieldOrder())
			{
				field = schedule.Definition.GetField(fieldId);
				if (field.ParameterId == idTarget)
				{
					return field;
				}
			}
			return null;
		}

		public static string GetParameterValue(this Autodesk.Revit.DB.Parameter parameter)
		{
			string result = null;
			// Doubles are formatted with units by AsValueString, and Yes/No integers become "True"
			// or "False". ElementId and None storage fall to the default branch and give null.
			switch (parameter.StorageType)
			{
				case StorageType.Double:
					result = parameter.AsValueString();
					break;
				case StorageType.Integer:
					if (ParameterType.YesNo == parameter.Definition.ParameterType)
					{
						if (parameter.AsInteger() == 0)
						{
							result = "False";
						}
						else
						{
							result = "True";
						}
					}
					else
					{
						result = parameter.AsInteger().ToString();
					}
					break;
				case StorageType.String:
					result = parameter.AsString();
					break;
				default:
					break;
			}
			return result;
		}

		/// <summary>
		/// Nastaví velikost textu v mm
		/// </summary>
		public static bool SetFontSize(this TextNoteType type, double val_in_mm)
		{
			if (type.NotNull())
				return type.get_Parameter(BuiltInParameter.TEXT_SIZE).Set(val_in_mm / 304.8);
			else
				return false;
		}

		public static List<FamilySymbol> GetAllTitleBlocks(this Document doc)
		{
			// Only title block family types are kept; the as-cast gives null for any element that
			// is not a FamilySymbol.
			return (from elem in new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_TitleBlocks) let type = elem as FamilySymbol select type).ToList();
		}

		public static List<T> SetToList<T>(this IEnumerable set)
		{
			// Cast throws InvalidCastException when an item is not a T; a null set gives null
			// rather than an empty list.
			if (set.NotNull())
				return set.Cast<T>().ToList();
			else
				return null;
		}
	}
}
