/*
 * Builds a map from element id to request value and writes each entry into the page element that
 * has that id. It also reads the reference element back, storing a new value in the request and
 * saving the request to its file. List values become ids numbered from 1, and only the first
 * property detail is mapped.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Dalnelio.OnlineServices.Contract;
using Dalnelio.WebFillerLite.Contract;

namespace Dalnelio.WebFillerLite.Logic
{
    /// <summary>
    /// Which page element holds which request value, and the reference the site gives back.
    /// </summary>
    public static class FieldMappings
    {
        private const string RetailerReferenceId = "RetailerReference";

        /// <summary>
        /// Sets the value of each mapped element that the page has.
        /// </summary>
        public static void PopulateFormValues(HtmlDocument document, Request request)
        {
            foreach (KeyValuePair<string, string> field in GetFormValues(request))
            {
                // Ids the page lacks are skipped, so the map can hold more ids than any one page
                // has.
                HtmlElement element = document.GetElementById(field.Key);
                if (element != null)
                {
                    Trace.WriteLine(string.Format("Field {0} = {1}", field.Key, field.Value), TraceCategories.Trace);
                    // A null request value clears the field rather than leaving what the page
                    // showed.
                    element.SetAttribute("value", field.Value ?? string.Empty);
                }
            }
        }

        /// <summary>
        /// Takes the page's reference into the request and writes the request back to its file
        /// when it differs; a missing document or element changes nothing.
        /// </summary>
        public static void UpdateReference(HtmlDocument document, Request request)
        {
            HtmlElement element = document == null ? null : document.GetElementById(RetailerReferenceId);
            if (element == null)
            {
                return;
            }
            string reference = element.GetAttribute("value");
            Trace.WriteLine("Page reference " + reference, TraceCategories.Trace);
            // An empty page reference never overwrites the request, and an unchanged one causes no
            // file write.
            if (!string.IsNullOrEmpty(reference) && reference != request.RetailerReference)
            {
                request.RetailerReference = reference;
                RequestManager.SaveRequest(request);
            }
        }

        private static Dictionary<string, string> GetFormValues(Request request)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // ClientReference is always in the map, even when null, so its element is cleared when
            // the request has no value.
            values["ClientReference"] = request.ClientReference;
            if (request.PropertyDetails != null && request.PropertyDetails.Count > 0)
            {
                PropertyDetail detail = request.PropertyDetails[0];
                values["TitleReference"] = detail.TitleReference;
                values["Address"] = detail.Address;
                AddNumbered(values, "Vendor", detail.Vendors);
                AddNumbered(values, "Purchaser", detail.Purchasers);
                AddNumbered(values, "Proprietor", detail.Proprietors);
            }
            AddNumbered(values, "Individual", request.Individuals);
            AddNumbered(values, "Organisation", request.Organisations);
            AddNumbered(values, "BatchTitleReference", request.BatchTitleReferences);
            return values;
        }

        private static void AddNumbered(Dictionary<string, string> values, string prefix, List<string> names)
        {
            for (int i = 0; names != null && i < names.Count; i++)
            {
                // A Vendors list of two names gives the ids Vendor1 and Vendor2; a null or empty
                // list adds nothing.
                values[prefix + (i + 1)] = names[i];
            }
        }
    }
}
