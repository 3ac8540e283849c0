/*
 * RevitDocument wraps a Revit Document and answers queries on it: sheets, schedules and legends,
 * plus the project parameter bindings turned into ProjectParameterInfo records. Each query builds
 * a fresh FilteredElementCollector over the whole document. The list properties simply call these
 * methods, so each read repeats the collection and returns a new list.
 */
using Autodesk.Revit.DB;
using RaldeRio.Revit;
using System.Collections.Generic;
using System.Linq;

namespace RaldeRio
{
	public class RevitDocument
	{
		private Document document;

		public Document InnerDocument
		{
			get { return document; }
		}

		/// <summary>
		/// Each read runs a new collector, so cache the list when it is used in a loop.
		/// </summary>
		public List<ViewSheet> ViewSheets
		{
			get { return GetViewSheets(); }
		}

		public List<ViewSchedule> ViewSchedules
		{
			get { return GetViewSchedules(); }
		}

		public List<View> ViewLegends
		{
			get { return GetViewLegends(); }
		}

		public RevitDocument(Document document)
		{
			this.document = document;
		}

		public List<ViewSheet> GetViewSheets()
		{
			List<ViewSheet> result = new List<ViewSheet>();
			ElementCategoryFilter catViewFilter = new ElementCategoryFilter(BuiltInCategory.OST_Sheets);
			FilteredElementCollector filterViews = new FilteredElementCollector(InnerDocument);
			filterViews = filterViews.WherePasses(catViewFilter);
			// The category filter alone can pass non-sheet elements, and OfType keeps only
			// ViewSheet instances.
			result = filterViews.OfType<ViewSheet>().ToList();
			return result;
		}

		public List<ViewSchedule> GetViewSchedules()
		{
			List<ViewSchedule> result = new List<ViewSchedule>();
			ElementCategoryFilter catViewFilter = new ElementCategoryFilter(BuiltInCategory.OST_Schedules);
			FilteredElementCollector filterViews = new FilteredElementCollector(InnerDocument);
			filterViews = filterViews.WherePasses(catViewFilter);
			// Only schedules whose ViewType is Schedule are kept; other ViewSchedule instances in
			// the category are dropped.
			result = filterViews
				.OfType<ViewSchedule>()
				.Where(p => p.ViewType == ViewType.Schedule)
				.ToList();
			return result;
		}

		public List<View> GetViewLegends()
		{
			List<View> result = new List<View>();
			ElementCategoryFilter catViewFilter = new ElementCategoryFilter(BuiltInCategory.OST_Views);
			FilteredElementCollector filterViews = new FilteredElementCollector(InnerDocument);
			filterViews = filterViews.WherePasses(catViewFilter);
			// Legends are views; only views with ViewType Legend are returned.
			result = filterViews
				.OfType<View>()
				.Where(p => p.ViewType == ViewType.Legend)
				.ToList();
			return result;
		}

		public List<ProjectParameterInfo> GetParameterInfos()
		{
			List<ProjectParameterInfo> result = new List<ProjectParameterInfo>();
			BindingMap map = InnerDocument.ParameterBindings;
			// The iterator must be reset before the first MoveNext; each step gives one definition
			// and its binding.
			DefinitionBindingMapIterator nextMap = map.ForwardIterator() as DefinitionBindingMapIterator;
			nextMap.Reset();
			while (nextMap.MoveNext())
			{
				ElementBinding nextElementBinding = nextMap.Current as ElementBinding;
				// A binding that is not an InstanceBinding is treated as a type binding, so
				// IsInstance ends up false for it.
				InstanceBinding nextInstanceBinding = nextElementBinding as InstanceBinding;
				Definition nextDefinition = nextMap.Key;
				// Entries without a definition are skipped.
				if (nextDefinition != null)
				{
					ExternalDefinition nextExternalDefinition = nextDefinition as ExternalDefinition;
					bool isExternal = nextExternalDefinition != null;
					InternalDefinition nextInternalDefinition = nextDefinition as InternalDefinition;

					// Shared parameters have an ExternalDefinition and carry a GUID, owner group
					// and visibility. The others get empty strings and Visible true, and ID is
					// always left null.
					ProjectParameterInfo nextInfo = new ProjectParameterInfo()
					{
						Name = nextDefinition.Name,
						Group = nextDefinition.ParameterGroup,
						Type = nextDefinition.ParameterType,
						IsInstance = (nextInstanceBinding != null) ? true : false,
						Categories = nextElementBinding.Categories.SetToList<Category>(),
						IsShared = isExternal,
						GUID = (isExternal) ? nextExternalDefinition.GUID.ToString() : string.Empty,
						Owner = (isExternal) ? nextExternalDefinition.OwnerGroup.Name : string.Empty,
						Visible = (isExternal) ? nextExternalDefinition.Visible : true,
						ID = null,
					};
					result.Add(nextInfo);
				}
			}
			return result;
		}
	}
}
