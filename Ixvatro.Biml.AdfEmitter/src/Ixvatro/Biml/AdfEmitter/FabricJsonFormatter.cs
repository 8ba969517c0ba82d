/*
 * Rewrites a pipeline JSON document so its property order and a few structural details match a
 * fixed target layout. Format parses the text, drops the root name and passes the tree to
 * ReorderJson. ReorderJson builds a fresh copy whose keys are ordered by a static table, looked up
 * by the property name each object sits under. Three passes then change that copy in place:
 * FixReorderScenarios sorts value and type inside chosen parameter containers,
 * EnsureIfFalseActivities fills in missing IfCondition branches, and RemoveGetMetadataDataset
 * strips dataset from GetMetadata and Delete activities. Because the passes run after reordering,
 * keys they add land after the sorted keys, and the orders they set are not touched again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Ixvatro.Biml.AdfEmitter
{
    /// <summary>
    /// All members are static, and nothing is held between calls except the two lookup tables,
    /// which the shown code only reads.
    /// </summary>
    public class FabricJsonFormatter
    {
        /// <summary>
        /// Reorders the property order of JSON to match the Data Factory sample layout.
        /// </summary>
        public static string Format(string json)
        {
            // JsonNode.Parse throws JsonException on malformed text; it returns null only for the
            // JSON literal null, which is the case handled below.
            var node = JsonNode.Parse(json);
            if (node == null)
            {
                Console.WriteLine("Failed to parse JSON.");
                // A null document gets a null result rather than an exception, and the message
                // goes only to the console.
                return null;
            }

            // Only the root object's name is removed; nested name properties, such as those on
            // activities, are kept and ordered by the table.
            if (node is JsonObject topObj && topObj.ContainsKey("name"))
                topObj.Remove("name");

            // ReorderJson returns a new tree built from clones, so the passes below change that
            // copy and never the parsed node.
            var reordered = ReorderJson(node);
            FixReorderScenarios(reordered);
            EnsureIfFalseActivities(reordered);
            RemoveGetMetadataDataset(reordered);

            var options = new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };

            return reordered.ToJsonString(options);
        }

        /// <summary>
        /// Round-trips the node through text to get a copy with no parent. A System.Text.Json node
        /// can belong to only one parent, and attaching a node that still sits in another tree
        /// throws InvalidOperationException, so every child copied into a new object goes through
        /// this.
        /// </summary>
        private static JsonNode DeepClone(JsonNode node)
        {
            return node == null ? null : JsonNode.Parse(node.ToJsonString());
        }

        /// <summary>
        /// contextKey is the property name under which node sits in its parent, and it selects the
        /// sort order. Array elements inherit the array's key, so each object in an activities
        /// array uses the activities entry. Listed keys come first in table order, and the others
        /// follow in their original relative order. Example: an activity {name, type, dependsOn,
        /// typeProperties, userProperties} becomes {type, typeProperties, name, dependsOn,
        /// userProperties}.
        /// </summary>
        private static JsonNode ReorderJson(JsonNode node, int depth = 0, string contextKey = null)
        {
            // Below a depth of 20 the subtree is returned as it is, unordered; because callers
            // pass a clone, it can still be attached to the new parent.
            if (depth > 20 || node == null)
                return node;

            // --- Parameters: sort each parameter's keys (type, defaultValue, ...) ---
            if (contextKey == "parameters" && node is JsonObject paramsObj)
            {
                // Parameter definitions are ordered one level deep only: each becomes type,
                // defaultValue, value, then any extra keys, and their contents are cloned without
                // further ordering. A parameter that is not an object is copied unchanged.
                var reorderedParams = new JsonObject();
                foreach (var prop in paramsObj)
                {
                    if (prop.Value is JsonObject paramObj)
                    {
                        var sortedParam = new JsonObject();
                        if (paramObj.TryGetPropertyValue("type", out var pType))
                            sortedParam["type"] = DeepClone(pType);
                        if (paramObj.TryGetPropertyValue("defaultValue", out var pDefault))
                            sortedParam["defaultValue"] = DeepClone(pDefault);
                        if (paramObj.TryGetPropertyValue("value", out var pValue))
                            sortedParam["value"] = DeepClone(pValue);

                        // Extra keys keep their original relative order, because ContainsKey skips
                        // the three already placed.
                        foreach (var extra in paramObj)
                            if (!sortedParam.ContainsKey(extra.Key))
                                sortedParam[extra.Key] = DeepClone(extra.Value);

                        reorderedParams[prop.Key] = sortedParam;
                    }
                    else
                    {
                        reorderedParams[prop.Key] = DeepClone(prop.Value);
                    }
                }
                return reorderedParams;
            }

            // --- JsonObject: reorder keys using the node-sort-order dictionary ---
            if (node is JsonObject obj)
            {
                // A source object whose type is ParquetSource uses the separate ParquetSource
                // order, which puts storeSettings before formatSettings. Every other object uses
                // the table entry named by contextKey, and that lookup ignores case.
                var result = new JsonObject();

                // Source type disambiguates the source node (storeSettings shared across types).
                var sourceType = contextKey == "source"
                                 && obj.TryGetPropertyValue("type", out var stVal)
                                 && stVal?.ToString() == "ParquetSource"
                                 ? "ParquetSource" : contextKey;

                // Sort priority keys first
                var sortOrder = contextKey != null && _nodeSortOrders.TryGetValue(sourceType, out var sortKeys) ? sortKeys : null;
                // The OrderedDictionary values are all null; only the insertion order of their
                // keys matters. The root call has no contextKey, so the root keeps its own key
                // order, while its children are still ordered by their names.
                if (sortOrder != null)
                {
                    foreach (string key in sortOrder.Keys)
                    {
                        // Each priority key found is cloned and reordered with its own name as
                        // context, so ordering follows the table level by level, for example
                        // properties, then activities, then typeProperties.
                        if (obj.TryGetPropertyValue(key, out var val) && val != null)
                            result[key] = ReorderJson(DeepClone(val), depth + 1, key);
                    }
                }

                // Copy all remaining keys in original order
                foreach (var kvp in obj)
                {
                    // Keys found in the table were handled above; Contains checks keys only, so
                    // this loop adds the rest in the order they appear.
                    if (sortOrder == null || !sortOrder.Contains(kvp.Key))
                        result[kvp.Key] = ReorderJson(DeepClone(kvp.Value), depth + 1, kvp.Key);
                }

                return result;
            }

            // --- JsonArray ---
            if (node is JsonArray arr)
            {
                // Elements are cloned and reordered under the array's context key, and their order
                // within the array never changes.
                var newArr = new JsonArray();
                foreach (var item in arr)
                    newArr.Add(ReorderJson(DeepClone(item), depth + 1, contextKey));
                return newArr;
            }

            // Strings, numbers, booleans and nulls have no keys to order and are returned
            // unchanged.
            return node;
        }

        /// <summary>
        /// Walks the tree and, for each node, checks the object that holds it against the scenario
        /// list. The first scenario whose key is on that parent, with the given value or any value
        /// for "*", picks a parameter container to sort. Example: typeProperties holds notebookId,
        /// so when its children are visited, typeProperties.parameters gets value before type. A
        /// "*" match repeats once per sibling visited, and each run gives the same order.
        /// </summary>
        private static void FixReorderScenarios(JsonNode node, string nodeName = null, JsonObject parent = null)
        {
            // Find first matching reorder scenario for the current node
            var match = _reorderScenarios.FirstOrDefault(s =>
                (parent?.TryGetPropertyValue(s.Key, out var valNode) ?? false) &&
                ((valNode?.ToString() == s.Value) || s.Value == "*"));

            // With no match, FirstOrDefault yields a default tuple whose Container is null, so
            // this test marks a real match. List order decides ties: a parent with both notebookId
            // and storedProcedureName uses notebookId.
            if (!string.IsNullOrWhiteSpace(match.Container))
            {
                // For "*" scenarios the container lives on the parent; otherwise on the node itself
                var containerObj = (match.Value == "*" && parent != null) ? parent : node as JsonObject;
                if (containerObj != null && containerObj.TryGetPropertyValue(match.Container, out var paramNode) && paramNode is JsonObject paramObj)
                {
                    // ToList snapshots the parameters so the loop does not enumerate the object
                    // whose entries it replaces.
                    foreach (var paramProp in paramObj.ToList())
                    {
                        // Parameters that are not objects, or that have no value key, are left as
                        // they are.
                        if (paramProp.Value is not JsonObject paramObject
                            || !paramObject.TryGetPropertyValue("value", out var valueNode))
                            continue;

                        // An Expression-typed value is rebuilt as value then type whatever its
                        // earlier order, and only those two inner keys are kept. Example:
                        // {"value":{"type":"Expression","value":"@x"},"type":"string"} becomes
                        // {"value":{"value":"@x","type":"Expression"},"type":"string"}.
                        if (valueNode is JsonObject valueObj
                            && valueObj.TryGetPropertyValue("type", out var innerTypeNode)
                            && innerTypeNode?.ToString() == "Expression")
                        {
                            var updated = match.IsTypeThenValue
                                ? SortTypeThenValue(paramObject)
                                : SortValueThenType(paramObject);

                            var fixedValue = new JsonObject();
                            fixedValue["value"] = DeepClone(valueObj["value"]);
                            fixedValue["type"] = DeepClone(valueObj["type"]);
                            updated["value"] = fixedValue;

                            // Keys other than value and type are appended after the sorted pair in
                            // their original order.
                            foreach (var kvp in paramObject)
                                if (kvp.Key != "value" && kvp.Key != "type")
                                    updated[kvp.Key] = DeepClone(kvp.Value);

                            paramObj[paramProp.Key] = updated;
                        }
                        else
                        {
                            // Same sort without rebuilding the inner value; a value object without
                            // Expression type keeps its inner order.
                            var updated = match.IsTypeThenValue
                                ? SortTypeThenValue(paramObject)
                                : SortValueThenType(paramObject);

                            foreach (var kvp in paramObject)
                                if (kvp.Key != "value" && kvp.Key != "type")
                                    updated[kvp.Key] = DeepClone(kvp.Value);

                            paramObj[paramProp.Key] = updated;
                        }
                    }
                }
            }

            // Recurse into child nodes
            if (node is JsonObject obj)
            {
                // Children are snapshotted before recursing, and the key and obj are passed so
                // each child can inspect the object that holds it.
                foreach (var kv in obj.ToList())
                    FixReorderScenarios(kv.Value, kv.Key, obj);
            }
            else if (node is JsonArray arr)
            {
                // Array elements keep the array's name and parent, so an element is matched
                // against the object holding the array, not against the array.
                foreach (var item in arr.ToList())
                    FixReorderScenarios(item, nodeName, parent);
            }
        }

        /// <summary>
        /// Reorders a JsonObject so that "type" appears before "value" (for storedProcedureParameters).
        /// </summary>
        private static JsonObject SortTypeThenValue(JsonObject jsonObject)
        {
            // Missing keys are left out, and an object with neither key gives an empty result;
            // callers copy the remaining keys back themselves.
            var sorted = new JsonObject();
            if (jsonObject.TryGetPropertyValue("type", out var typeVal))
                sorted["type"] = DeepClone(typeVal);
            if (jsonObject.TryGetPropertyValue("value", out var valueVal))
                sorted["value"] = DeepClone(valueVal);
            return sorted;
        }

        /// <summary>
        /// Reorders a JsonObject so that "value" appears before "type" (for notebook and stored procedure parameters).
        /// </summary>
        private static JsonObject SortValueThenType(JsonObject jsonObject)
        {
            var sorted = new JsonObject();
            if (jsonObject.TryGetPropertyValue("value", out var valueVal))
                sorted["value"] = DeepClone(valueVal);
            if (jsonObject.TryGetPropertyValue("type", out var typeVal))
                sorted["type"] = DeepClone(typeVal);
            return sorted;
        }

        /// <summary>
        /// Gives every IfCondition activity, with its type compared without regard to case, both
        /// branch arrays by adding an empty array for any branch that is missing. This runs after
        /// ordering, so added arrays appear at the end of typeProperties.
        /// </summary>
        private static void EnsureIfFalseActivities(JsonNode node)
        {
            if (node is JsonObject obj)
            {
                // Only a typeProperties that is an object is changed; otherwise the activity is
                // left alone, but recursion still visits its children.
                if (obj.TryGetPropertyValue("type", out var typeNode) && typeNode != null
                    && typeNode.ToString().Equals("IfCondition", StringComparison.OrdinalIgnoreCase)
                    && obj.TryGetPropertyValue("typeProperties", out var tp))
                {
                    if (tp is JsonObject typeProp)
                    {
                        var hasTrue = typeProp.ContainsKey("ifTrueActivities");
                        var hasFalse = typeProp.ContainsKey("ifFalseActivities");

                        if (hasTrue && !hasFalse)
                            typeProp["ifFalseActivities"] = new JsonArray();
                        if (!hasTrue && hasFalse)
                            typeProp["ifTrueActivities"] = new JsonArray();
                        if (!hasTrue && !hasFalse)
                        {
                            typeProp["ifTrueActivities"] = new JsonArray();
                            typeProp["ifFalseActivities"] = new JsonArray();
                        }
                    }
                }

                // Only typeProp, a child of obj, was changed above, so obj can be enumerated
                // without a snapshot; the new empty arrays are visited but hold nothing.
                foreach (var kvp in obj)
                    EnsureIfFalseActivities(kvp.Value);
            }
            else if (node is JsonArray arr)
            {
                foreach (var item in arr)
                    EnsureIfFalseActivities(item);
            }
        }

        /// <summary>
        /// Removes dataset from the typeProperties of GetMetadata and Delete activities anywhere in
        /// the tree, matching type without regard to case. Remove does nothing when dataset is
        /// absent. Both checks run on each object, but at most one can match, since type holds a
        /// single value.
        /// </summary>
        private static void RemoveGetMetadataDataset(JsonNode node)
        {
            if (node is JsonObject obj)
            {
                // GetMetadata: remove typeProperties.dataset.
                if (obj.TryGetPropertyValue("type", out var typeNode)
                    && string.Equals(typeNode?.ToString(), "GetMetadata", StringComparison.OrdinalIgnoreCase)
                    && obj.TryGetPropertyValue("typeProperties", out var tp)
                    && tp is JsonObject tpObj)
                {
                    tpObj.Remove("dataset");
                }

                // Delete: remove typeProperties.dataset.
                if (obj.TryGetPropertyValue("type", out var delTypeNode)
                    && string.Equals(delTypeNode?.ToString(), "Delete", StringComparison.OrdinalIgnoreCase)
                    && obj.TryGetPropertyValue("typeProperties", out var delTp)
                    && delTp is JsonObject delTpObj)
                {
                    delTpObj.Remove("dataset");
                }

                // Snapshot children before recursing.
                foreach (var kvp in System.Linq.Enumerable.ToList(obj))
                    RemoveGetMetadataDataset(kvp.Value);
            }
            else if (node is JsonArray arr)
            {
                // Removal only touches objects, so array membership never changes while this loop
                // runs.
                foreach (var item in arr)
                    RemoveGetMetadataDataset(item);
            }
        }

        // ---- Reorder scenarios: (parentKey, parentValue, containerToFix, isTypeThenValue) ----
        private static List<(string Key, string Value, string Container, bool IsTypeThenValue)> _reorderScenarios =
            new List<(string Key, string Value, string Container, bool IsTypeThenValue)>
            {
                ("notebookId", "*", "parameters", false),
                ("storedProcedureName", "*", "storedProcedureParameters", false),
                ("type", "SqlServerSource", "storedProcedureParameters", true),
            };

        // ---- Sort orders: container name -> ordered key list ----
        private static Dictionary<string, OrderedDictionary> _nodeSortOrders =
            new Dictionary<string, OrderedDictionary>(StringComparer.OrdinalIgnoreCase)
            {
                ["properties"] = new OrderedDictionary
                {
                    { "activities", null },
                    { "parameters", null },
                    { "variables", null },
                    { "concurrency", null }
                },
                ["activities"] = new OrderedDictionary
                {
                    { "type", null },
                    { "typeProperties", null },
                    { "ifTrueActivities", null },
                    { "externalReferences", null },
                    { "policy", null },
                    { "name", null },
                    { "dependsOn", null }
                },
                ["typeProperties"] = new OrderedDictionary
                {
                    { "items", null },
                    { "activities", null },
                    { "pipeline", null },
                    { "notebookId", null },
                    { "workspaceId", null },
                    { "database", null },
                    { "storedProcedureName", null },
                    { "source", null },
                    { "sink", null },
                    { "scripts", null },
                    { "enableLogging", null },
                    { "datasetSettings", null },
                    { "translator", null },
                    { "expression", null },
                    { "concurrency", null },
                    { "parameters", null },
                    { "storedProcedureParameters", null },
                    { "variableName", null },
                    { "location", null },
                    { "columnDelimiter", null },
                    { "encodingName", null },
                    { "quoteChar", null },
                    { "escapeChar", null },
                    { "firstRowAsHeader", null },
                    { "compressionCodec", null }
                },
                ["datasetSettings"] = new OrderedDictionary
                {
                    { "type", null },
                    { "typeProperties", null },
                    { "externalReferences", null },
                    { "annotations", null }
                },
                ["storeSettings"] = new OrderedDictionary
                {
                    { "type", null },
                    { "copyBehavior", null },
                    { "recursive", null },
                    { "wildcardFolderPath", null },
                    { "wildcardFileName", null },
                    { "enablePartitionDiscovery", null }
                },
                ["location"] = new OrderedDictionary
                {
                    { "type", null },
                    { "fileSystem", null },
                    { "folderPath", null },
                    { "fileName", null }
                },
                ["ifTrueActivities"] = new OrderedDictionary
                {
                    { "type", null },
                    { "typeProperties", null },
                    { "externalReferences", null },
                    { "policy", null },
                    { "name", null },
                    { "dependsOn", null }
                },
                ["translator"] = new OrderedDictionary
                {
                    { "type", null },
                    { "mappings", null }
                },
                ["mappings"] = new OrderedDictionary
                {
                    { "source", null },
                    { "sink", null }
                },
                ["ParquetSource"] = new OrderedDictionary
                {
                    { "name", null },
                    { "type", null },
                    { "storeSettings", null },
                    { "formatSettings", null },
                    { "sqlReaderQuery", null },
                    { "sqlReaderStoredProcedureName", null },
                    { "storedProcedureParameters", null },
                    { "partitionOption", null },
                    { "queryTimeout", null },
                    { "datasetSettings", null },
                    { "annotations", null }
                },
                ["source"] = new OrderedDictionary
                {
                    { "name", null },
                    { "type", null },
                    { "formatSettings", null },
                    { "additionalColumns", null },
                    { "storeSettings", null },
                    { "sqlReaderQuery", null },
                    { "sqlReaderStoredProcedureName", null },
                    { "storedProcedureParameters", null },
                    { "partitionOption", null },
                    { "queryTimeout", null },
                    { "datasetSettings", null },
                    { "annotations", null }
                },
                ["sink"] = new OrderedDictionary
                {
                    { "name", null },
                    { "type", null },
                    { "formatSettings", null },
                    { "storeSettings", null },
                    { "datasetSettings", null }
                },
                ["policy"] = new OrderedDictionary
                {
                    { "timeout", null },
                    { "retry", null },
                    { "retryIntervalInSeconds", null },
                    { "secureInput", null },
                    { "secureOutput", null }
                },
                ["sqlReaderQuery"] = new OrderedDictionary
                {
                    { "value", null },
                    { "type", null }
                },
                ["expression"] = new OrderedDictionary
                {
                    { "value", null },
                    { "type", null }
                },
                ["items"] = new OrderedDictionary
                {
                    { "value", null },
                    { "type", null }
                },
                ["value"] = new OrderedDictionary
                {
                    { "value", null },
                    { "type", null }
                }
            };
    }
}
