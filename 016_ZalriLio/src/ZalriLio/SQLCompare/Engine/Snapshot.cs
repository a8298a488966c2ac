using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// The snapshot file: an XML document of the engine's own holding a registered schema, where it
	/// came from (no login) and when it was read.
	/// </summary>
	internal static class Snapshot
	{
		private const string Version = "1";

		internal static void Save(Database database, string fileName)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// Definitions keep their line breaks exactly.
			settings.NewLineHandling = NewLineHandling.Entitize;
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartElement("snapshot");
				writer.WriteAttributeString("version", Version);
				ConnectionProperties properties = database.ConnectionProperties ?? new ConnectionProperties();
				WriteOptional(writer, "server", properties.ServerName);
				WriteOptional(writer, "database", properties.DatabaseName);
				writer.WriteAttributeString("dateScripted", database.DateScripted.ToString("o", CultureInfo.InvariantCulture));
				writer.WriteAttributeString("options", ((long)database.Options).ToString(CultureInfo.InvariantCulture));
				foreach (SchemaObject item in database.Objects)
				{
					writer.WriteStartElement("object");
					writer.WriteAttributeString("type", item.ObjectType.ToString());
					WriteOptional(writer, "owner", item.Owner);
					writer.WriteAttributeString("name", item.Name);
					if (item.Definition != null)
					{
						writer.WriteElementString("definition", item.Definition);
					}
					Table table = item as Table;
					if (table != null)
					{
						WriteTable(writer, table);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		private static void WriteTable(XmlWriter writer, Table table)
		{
			foreach (Column column in table.Columns)
			{
				writer.WriteStartElement("column");
				writer.WriteAttributeString("name", column.Name);
				writer.WriteAttributeString("type", column.DataType);
				writer.WriteAttributeString("nullable", column.Nullable ? "1" : "0");
				WriteOptional(writer, "default", column.Default);
				writer.WriteEndElement();
			}
			foreach (Constraint constraint in table.Constraints)
			{
				writer.WriteStartElement("constraint");
				writer.WriteAttributeString("name", constraint.Name);
				writer.WriteAttributeString("kind", constraint.Kind);
				WriteOptional(writer, "references", constraint.ReferencedTable);
				WriteOptional(writer, "deleteRule", constraint.DeleteRule);
				WriteOptional(writer, "updateRule", constraint.UpdateRule);
				WriteOptional(writer, "check", constraint.CheckClause);
				foreach (string name in constraint.Columns)
				{
					writer.WriteElementString("key", name);
				}
				foreach (string name in constraint.ReferencedColumns)
				{
					writer.WriteElementString("referencedKey", name);
				}
				writer.WriteEndElement();
			}
		}

		private static void WriteOptional(XmlWriter writer, string name, string value)
		{
			if (value != null)
			{
				writer.WriteAttributeString(name, value);
			}
		}

		internal static void Load(string fileName, List<SchemaObject> objects, out ConnectionProperties properties, out DateTime dateScripted, out Options options)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			XmlElement root = document.DocumentElement;
			if (root.Name != "snapshot" || root.GetAttribute("version") != Version)
			{
				throw new FormatException(fileName + " is not a snapshot file.");
			}
			properties = new ConnectionProperties();
			properties.ServerName = Optional(root, "server");
			properties.DatabaseName = Optional(root, "database");
			dateScripted = DateTime.Parse(root.GetAttribute("dateScripted"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			options = (Options)long.Parse(root.GetAttribute("options"), CultureInfo.InvariantCulture);
			foreach (XmlElement element in root.SelectNodes("object"))
			{
				ObjectType objectType = (ObjectType)Enum.Parse(typeof(ObjectType), element.GetAttribute("type"));
				string owner = Optional(element, "owner");
				string name = element.GetAttribute("name");
				SchemaObject item = objectType == ObjectType.Table ? new Table(owner, name)
					: objectType == ObjectType.View ? new View(owner, name) : new SchemaObject(objectType, owner, name);
				XmlNode definition = element.SelectSingleNode("definition");
				item.Definition = definition == null ? null : definition.InnerText;
				if (item is Table)
				{
					ReadTable(element, (Table)item);
				}
				objects.Add(item);
			}
		}

		private static void ReadTable(XmlElement element, Table table)
		{
			foreach (XmlElement columnElement in element.SelectNodes("column"))
			{
				Column column = new Column();
				column.Name = columnElement.GetAttribute("name");
				column.DataType = columnElement.GetAttribute("type");
				column.Nullable = columnElement.GetAttribute("nullable") == "1";
				column.Default = Optional(columnElement, "default");
				table.Columns.Add(column);
			}
			foreach (XmlElement constraintElement in element.SelectNodes("constraint"))
			{
				Constraint constraint = new Constraint();
				constraint.Name = constraintElement.GetAttribute("name");
				constraint.Kind = constraintElement.GetAttribute("kind");
				constraint.ReferencedTable = Optional(constraintElement, "references");
				constraint.DeleteRule = Optional(constraintElement, "deleteRule");
				constraint.UpdateRule = Optional(constraintElement, "updateRule");
				constraint.CheckClause = Optional(constraintElement, "check");
				foreach (XmlNode key in constraintElement.SelectNodes("key"))
				{
					constraint.Columns.Add(key.InnerText);
				}
				foreach (XmlNode key in constraintElement.SelectNodes("referencedKey"))
				{
					constraint.ReferencedColumns.Add(key.InnerText);
				}
				table.Constraints.Add(constraint);
			}
		}

		private static string Optional(XmlElement element, string name)
		{
			return element.HasAttribute(name) ? element.GetAttribute(name) : null;
		}
	}
}
