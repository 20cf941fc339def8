// Stand-in for ActiveReports (DataDynamics.ActiveReports): the layout file (.rpx) of a report, an
// XML file written and read here in this form (positions and sizes in inches, colours as HTML
// colours, fonts in points):
//
// <ActiveReportsLayout PrintWidth="7.5">
//   <PageSettings PaperWidth="8.5" PaperHeight="11" />
//   <Sections>
//     <Section Type="Detail" Name="Detail" Height="2">
//       <Control Type="Label" Name="" Tag="" Left="0.5" Top="0" Width="2" Height="0.2" Text="..."
//                FontName="Arial" FontSize="9" FontStyle="Bold" Alignment="Left" />
//       <Control Type="CheckBox" ... Text="..." Checked="False" />
//       <Control Type="Picture" ... SizeMode="Zoom" Image="(base64 PNG)" />
//       <Control Type="Line" X1="0" Y1="0" X2="7" Y2="0" LineColor="Black" LineWeight="1" />
//       <Control Type="Shape" ... Style="Rectangle" LineColor="Black" BackColor="Transparent" />
//       <Control Type="ChartControl" ...>
//         <ChartArea><Axis Name="AxisX" Min="0" Max="10" /><CustomAxis Name="c" PlacementLocation="5" /></ChartArea>
//         <Series Name="CH1" LineColor="Blue" LineWeight="1">
//           <AnnotationLine Name="th1" StartX="0" StartY="0" EndX="10" EndY="0" LineColor="Blue" />
//           <AnnotationTextBar Name="th1Text" X="0" Y="0" Text="" />
//         </Series>
//       </Control>
//     </Section>
//   </Sections>
// </ActiveReportsLayout>
//
// Attributes left out keep the control's defaults.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using DataDynamics.ActiveReports.Chart;
using DataDynamics.ActiveReports.Chart.Annotations;

namespace DataDynamics.ActiveReports
{
	/// <summary>
	/// These layouts are read and written in inches and with bare type names such as Label, whereas
	/// the library's .rpx files measure in twips and name types such as AR.Label, so a layout saved
	/// by ActiveReports would not load here.
	/// </summary>
	internal static class RpxLayout
	{
		private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

		public static void Load(ActiveReport3 report, string fileName)
		{
			XmlDocument xml = new XmlDocument();
			xml.Load(fileName);
			XmlElement root = xml.DocumentElement;
			report.PrintWidth = Float(root, "PrintWidth", report.PrintWidth);
			XmlElement page = root["PageSettings"];
			if (page != null)
			{
				report.PageSettings.PaperWidth = Float(page, "PaperWidth", report.PageSettings.PaperWidth);
				report.PageSettings.PaperHeight = Float(page, "PaperHeight", report.PageSettings.PaperHeight);
			}
			XmlElement sections = root["Sections"];
			if (sections == null)
			{
				return;
			}
			foreach (XmlElement s in sections.GetElementsByTagName("Section"))
			{
				string name = s.GetAttribute("Name");
				Section section = report.Sections[name];
				if (section == null)
				{
					section = s.GetAttribute("Type") == "Detail" ? new Detail() : new Section();
					section.Name = name;
					report.Sections.Add(section);
				}
				section.Controls.Clear();
				section.Height = Float(s, "Height", section.Height);
				foreach (XmlElement c in s.GetElementsByTagName("Control"))
				{
					section.Controls.Add(ReadControl(c));
				}
			}
		}

		public static void Save(ActiveReport3 report, string fileName)
		{
			XmlDocument xml = new XmlDocument();
			XmlElement root = xml.CreateElement("ActiveReportsLayout");
			xml.AppendChild(root);
			root.SetAttribute("PrintWidth", report.PrintWidth.ToString(Invariant));
			XmlElement page = xml.CreateElement("PageSettings");
			page.SetAttribute("PaperWidth", report.PageSettings.PaperWidth.ToString(Invariant));
			page.SetAttribute("PaperHeight", report.PageSettings.PaperHeight.ToString(Invariant));
			root.AppendChild(page);
			XmlElement sections = xml.CreateElement("Sections");
			root.AppendChild(sections);
			foreach (Section section in report.Sections)
			{
				XmlElement s = xml.CreateElement("Section");
				s.SetAttribute("Type", section.Type);
				s.SetAttribute("Name", section.Name ?? "");
				s.SetAttribute("Height", section.Height.ToString(Invariant));
				foreach (ARControl control in section.Controls)
				{
					s.AppendChild(WriteControl(xml, control));
				}
				sections.AppendChild(s);
			}
			xml.Save(fileName);
		}

		private static ARControl ReadControl(XmlElement c)
		{
			ARControl control;
			switch (c.GetAttribute("Type"))
			{
				case "Label":
					Label label = new Label();
					label.Text = c.GetAttribute("Text");
					label.Font = ReadFont(c, label.Font);
					label.ForeColor = Colour(c, "ForeColor", label.ForeColor);
					label.BackColor = Colour(c, "BackColor", label.BackColor);
					label.Alignment = Enum<TextAlignment>(c, "Alignment", label.Alignment);
					label.VerticalAlignment = Enum<VerticalTextAlignment>(c, "VerticalAlignment", label.VerticalAlignment);
					label.WordWrap = Bool(c, "WordWrap", label.WordWrap);
					control = label;
					break;
				case "CheckBox":
					CheckBox checkBox = new CheckBox();
					checkBox.Text = c.GetAttribute("Text");
					checkBox.Checked = Bool(c, "Checked", false);
					checkBox.Font = ReadFont(c, checkBox.Font);
					checkBox.ForeColor = Colour(c, "ForeColor", checkBox.ForeColor);
					control = checkBox;
					break;
				case "Picture":
					Picture picture = new Picture();
					picture.SizeMode = Enum<SizeModes>(c, "SizeMode", picture.SizeMode);
					picture.LineStyle = Enum<LineStyle>(c, "LineStyle", picture.LineStyle);
					picture.LineColor = Colour(c, "LineColor", picture.LineColor);
					if (c.HasAttribute("Image"))
					{
						picture.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(c.GetAttribute("Image"))));
					}
					control = picture;
					break;
				case "Line":
					Line line = new Line();
					line.X1 = Float(c, "X1", 0);
					line.Y1 = Float(c, "Y1", 0);
					line.X2 = Float(c, "X2", 0);
					line.Y2 = Float(c, "Y2", 0);
					ReadLineStyle(c, line);
					control = line;
					break;
				case "Shape":
					Shape shape = new Shape();
					shape.Style = Enum<ShapeType>(c, "Style", shape.Style);
					shape.LineColor = Colour(c, "LineColor", shape.LineColor);
					shape.LineStyle = Enum<LineStyle>(c, "LineStyle", shape.LineStyle);
					shape.LineWeight = Float(c, "LineWeight", shape.LineWeight);
					shape.BackColor = Colour(c, "BackColor", shape.BackColor);
					control = shape;
					break;
				case "ChartControl":
					control = ReadChart(c);
					break;
				default:
					throw new InvalidDataException("Unknown control type " + c.GetAttribute("Type"));
			}
			control.Name = c.GetAttribute("Name");
			if (c.HasAttribute("Tag"))
			{
				control.Tag = c.GetAttribute("Tag");
			}
			control.Visible = Bool(c, "Visible", true);
			if (!(control is Line))
			{
				control.Left = Float(c, "Left", 0);
				control.Top = Float(c, "Top", 0);
				control.Width = Float(c, "Width", 0);
				control.Height = Float(c, "Height", 0);
			}
			return control;
		}

		private static ChartControl ReadChart(XmlElement c)
		{
			ChartControl chart = new ChartControl();
			foreach (XmlElement a in c.GetElementsByTagName("ChartArea"))
			{
				ChartArea area = new ChartArea();
				foreach (XmlElement x in a.ChildNodes.OfType<XmlElement>())
				{
					AxisBase axis = x.Name == "CustomAxis" ? new CustomAxis() : new AxisBase();
					axis.Name = x.GetAttribute("Name");
					axis.Min = Float(x, "Min", 0);
					axis.Max = Float(x, "Max", 0);
					axis.Title = x.GetAttribute("Title");
					if (axis is CustomAxis)
					{
						((CustomAxis)axis).PlacementLocation = Float(x, "PlacementLocation", 0);
					}
					area.Axes.Add(axis);
				}
				chart.ChartAreas.Add(area);
			}
			foreach (XmlElement s in c.GetElementsByTagName("Series"))
			{
				Series series = new Series();
				series.Name = s.GetAttribute("Name");
				Line style = new Line();
				ReadLineStyle(s, style);
				series.Properties["Line"] = style;
				foreach (XmlElement x in s.ChildNodes.OfType<XmlElement>())
				{
					if (x.Name == "AnnotationLine")
					{
						AnnotationLine line = new AnnotationLine();
						line.StartPoint.X = Float(x, "StartX", 0);
						line.StartPoint.Y = Float(x, "StartY", 0);
						line.EndPoint.X = Float(x, "EndX", 0);
						line.EndPoint.Y = Float(x, "EndY", 0);
						ReadLineStyle(x, line.Line);
						line.Name = x.GetAttribute("Name");
						series.Annotations.Add(line);
					}
					else if (x.Name == "AnnotationTextBar")
					{
						AnnotationTextBar text = new AnnotationTextBar();
						text.AnchorPoint.X = Float(x, "X", 0);
						text.AnchorPoint.Y = Float(x, "Y", 0);
						text.Text = x.GetAttribute("Text");
						text.Name = x.GetAttribute("Name");
						series.Annotations.Add(text);
					}
				}
				chart.Series.Add(series);
			}
			return chart;
		}

		private static XmlElement WriteControl(XmlDocument xml, ARControl control)
		{
			XmlElement c = xml.CreateElement("Control");
			c.SetAttribute("Type", control.GetType().Name);
			c.SetAttribute("Name", control.Name ?? "");
			if (control.Tag != null)
			{
				c.SetAttribute("Tag", control.Tag.ToString());
			}
			if (!control.Visible)
			{
				c.SetAttribute("Visible", "False");
			}
			Line line = control as Line;
			if (line != null)
			{
				c.SetAttribute("X1", line.X1.ToString(Invariant));
				c.SetAttribute("Y1", line.Y1.ToString(Invariant));
				c.SetAttribute("X2", line.X2.ToString(Invariant));
				c.SetAttribute("Y2", line.Y2.ToString(Invariant));
				WriteLineStyle(c, line);
				return c;
			}
			c.SetAttribute("Left", control.Left.ToString(Invariant));
			c.SetAttribute("Top", control.Top.ToString(Invariant));
			c.SetAttribute("Width", control.Width.ToString(Invariant));
			c.SetAttribute("Height", control.Height.ToString(Invariant));
			// Only the properties below are saved here (a Label's Angle, MultiLine, HyperLink and
			// Style, a CheckBox's BackColor and WordWrap, and a Picture's BackColor, LineWeight
			// and PictureAlignment are not), unlike the library's layout, which keeps each
			// control's properties.
			if (control is Label)
			{
				Label label = (Label)control;
				c.SetAttribute("Text", label.Text);
				WriteFont(c, label.Font);
				c.SetAttribute("ForeColor", ColorTranslator.ToHtml(label.ForeColor));
				c.SetAttribute("BackColor", ColorTranslator.ToHtml(label.BackColor));
				c.SetAttribute("Alignment", label.Alignment.ToString());
				c.SetAttribute("VerticalAlignment", label.VerticalAlignment.ToString());
				c.SetAttribute("WordWrap", label.WordWrap.ToString());
			}
			else if (control is CheckBox)
			{
				CheckBox checkBox = (CheckBox)control;
				c.SetAttribute("Text", checkBox.Text);
				c.SetAttribute("Checked", checkBox.Checked.ToString());
				WriteFont(c, checkBox.Font);
				c.SetAttribute("ForeColor", ColorTranslator.ToHtml(checkBox.ForeColor));
			}
			else if (control is Picture)
			{
				Picture picture = (Picture)control;
				c.SetAttribute("SizeMode", picture.SizeMode.ToString());
				c.SetAttribute("LineStyle", picture.LineStyle.ToString());
				c.SetAttribute("LineColor", ColorTranslator.ToHtml(picture.LineColor));
				if (picture.Image != null)
				{
					MemoryStream png = new MemoryStream();
					picture.Image.Save(png, ImageFormat.Png);
					c.SetAttribute("Image", Convert.ToBase64String(png.ToArray()));
				}
			}
			else if (control is Shape)
			{
				Shape shape = (Shape)control;
				c.SetAttribute("Style", shape.Style.ToString());
				c.SetAttribute("LineColor", ColorTranslator.ToHtml(shape.LineColor));
				c.SetAttribute("LineStyle", shape.LineStyle.ToString());
				c.SetAttribute("LineWeight", shape.LineWeight.ToString(Invariant));
				c.SetAttribute("BackColor", ColorTranslator.ToHtml(shape.BackColor));
			}
			else if (control is ChartControl)
			{
				WriteChart(xml, c, (ChartControl)control);
			}
			return c;
		}

		private static void WriteChart(XmlDocument xml, XmlElement c, ChartControl chart)
		{
			for (int i = 0; i < chart.ChartAreas.Count; i++)
			{
				XmlElement a = xml.CreateElement("ChartArea");
				foreach (AxisBase axis in chart.ChartAreas[i].Axes)
				{
					XmlElement x = xml.CreateElement(axis is CustomAxis ? "CustomAxis" : "Axis");
					x.SetAttribute("Name", axis.Name ?? "");
					x.SetAttribute("Min", axis.Min.ToString(Invariant));
					x.SetAttribute("Max", axis.Max.ToString(Invariant));
					x.SetAttribute("Title", axis.Title ?? "");
					if (axis is CustomAxis)
					{
						x.SetAttribute("PlacementLocation", ((CustomAxis)axis).PlacementLocation.ToString(Invariant));
					}
					a.AppendChild(x);
				}
				c.AppendChild(a);
			}
			foreach (Series series in chart.Series)
			{
				XmlElement s = xml.CreateElement("Series");
				s.SetAttribute("Name", series.Name ?? "");
				Line style = series.Properties["Line"] as Line;
				if (style != null)
				{
					WriteLineStyle(s, style);
				}
				foreach (AnnotationBase annotation in series.Annotations)
				{
					XmlElement x = xml.CreateElement(annotation.GetType().Name);
					x.SetAttribute("Name", annotation.Name ?? "");
					if (annotation is AnnotationLine)
					{
						AnnotationLine line = (AnnotationLine)annotation;
						x.SetAttribute("StartX", line.StartPoint.X.ToString(Invariant));
						x.SetAttribute("StartY", line.StartPoint.Y.ToString(Invariant));
						x.SetAttribute("EndX", line.EndPoint.X.ToString(Invariant));
						x.SetAttribute("EndY", line.EndPoint.Y.ToString(Invariant));
						WriteLineStyle(x, line.Line);
					}
					else if (annotation is AnnotationTextBar)
					{
						AnnotationTextBar text = (AnnotationTextBar)annotation;
						x.SetAttribute("X", text.AnchorPoint.X.ToString(Invariant));
						x.SetAttribute("Y", text.AnchorPoint.Y.ToString(Invariant));
						x.SetAttribute("Text", text.Text);
					}
					s.AppendChild(x);
				}
				c.AppendChild(s);
			}
		}

		private static void ReadLineStyle(XmlElement e, Line line)
		{
			line.LineColor = Colour(e, "LineColor", line.LineColor);
			line.LineWeight = Float(e, "LineWeight", line.LineWeight);
			line.LineStyle = Enum<LineStyle>(e, "LineStyle", line.LineStyle);
		}

		private static void WriteLineStyle(XmlElement e, Line line)
		{
			e.SetAttribute("LineColor", ColorTranslator.ToHtml(line.LineColor));
			e.SetAttribute("LineWeight", line.LineWeight.ToString(Invariant));
			e.SetAttribute("LineStyle", line.LineStyle.ToString());
		}

		private static Font ReadFont(XmlElement e, Font font)
		{
			if (!e.HasAttribute("FontName") && !e.HasAttribute("FontSize") && !e.HasAttribute("FontStyle"))
			{
				return font;
			}
			string name = e.HasAttribute("FontName") ? e.GetAttribute("FontName") : font.Name;
			return new Font(name, Float(e, "FontSize", font.SizeInPoints), Enum<FontStyle>(e, "FontStyle", font.Style));
		}

		private static void WriteFont(XmlElement e, Font font)
		{
			e.SetAttribute("FontName", font.Name);
			e.SetAttribute("FontSize", font.SizeInPoints.ToString(Invariant));
			e.SetAttribute("FontStyle", font.Style.ToString());
		}

		private static float Float(XmlElement e, string name, float otherwise)
		{
			return e.HasAttribute(name) ? float.Parse(e.GetAttribute(name), Invariant) : otherwise;
		}

		private static bool Bool(XmlElement e, string name, bool otherwise)
		{
			return e.HasAttribute(name) ? bool.Parse(e.GetAttribute(name)) : otherwise;
		}

		private static Color Colour(XmlElement e, string name, Color otherwise)
		{
			return e.HasAttribute(name) ? ColorTranslator.FromHtml(e.GetAttribute(name)) : otherwise;
		}

		private static T Enum<T>(XmlElement e, string name, T otherwise) where T : struct
		{
			return e.HasAttribute(name) ? (T)System.Enum.Parse(typeof(T), e.GetAttribute(name), true) : otherwise;
		}
	}
}
