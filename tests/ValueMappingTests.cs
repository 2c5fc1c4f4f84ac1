using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace HTTPWebCallApplication.Tests
{
    [TestFixture]
    public class ValueMappingTests
    {
        static void Load(App app, string template, int rows)
        {
            ComboBox templates = app.Get<ComboBox>("CBvaluemappingswitchtemplate");
            app.Show(templates);
            templates.SelectedIndex = templates.FindStringExact(template);
            app.Grid("DGVValueMapping").DataSource = null;
            app.Click("btnValueMappingsRefresh");
            app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == rows, rows + " value mappings");
        }

        static string Value(App app, string mapping, string variable) =>
            Convert.ToString(app.Select("DGVValueMapping", "name", mapping).Cells[variable].Value);

        [Test]
        public void Load_FillsTheGridWithTheTemplatesMappings()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                Assert.AreEqual(new[] { "name", "templateName", "hostname", "vlan_id", "vlan_name", "mgmt_ip" },
                    app.Grid("DGVValueMapping").Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
                Assert.AreEqual("120", Value(app, "access-floor2", "vlan_id"));
                Assert.IsTrue(app.Grid("DGVValueMapping").Columns["name"].ReadOnly);

                Load(app, "core-switch", 0);
                app.WaitForMessage("No Value Mapping Attributes defined");
            }
        }

        [Test]
        public void EditedCell_IsSavedAndReadBack()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                app.Select("DGVValueMapping", "name", "access-floor1").Cells["hostname"].Value = "edited-sw";
                app.Click("btnValueMappingSave");
                app.WaitForMessage("Success: 2 | Failure: 0");
                Load(app, "access-switch", 2);
                Assert.AreEqual("edited-sw", Value(app, "access-floor1", "hostname"));
                Assert.AreEqual("floor2-sw", Value(app, "access-floor2", "hostname"));
            }
        }

        [Test]
        public void ExportDeleteImport_RoundTrips()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                string csv = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
                app.Files.Enqueue(csv);
                app.Click("btnValueMappingExport");
                Assert.AreEqual("name,templateName,hostname,vlan_id,vlan_name,mgmt_ip,", File.ReadLines(csv).First());

                app.Select("DGVValueMapping", "name", "access-floor2");
                app.Replies.Enqueue(DialogResult.Yes);
                app.Click("btnValueMappingDelete");
                app.WaitForMessage("Value Mapping is deleted!");
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 1, "one mapping left");

                app.Files.Enqueue(csv);
                app.Click("btnValueMappingImport");
                app.WaitForMessage("Import finished");
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 2, "imported mapping");
                Assert.AreEqual("10.1.2.11", Value(app, "access-floor2", "mgmt_ip"));
                StringAssert.EndsWith("Success: 1 | Failure: 1\r\n", app.Get<TextBox>("txtValueMappingsDebug").Text);
            }
        }

        [Test]
        public void NewMapping_DialogAsksForEachTemplateVariableAndSaves()
        {
            using (var app = new App())
            {
                Load(app, "access-switch", 2);
                string[] asked = null;
                app.OnDialog(d =>
                {
                    var labels = d.Controls.OfType<Label>().Where(l => l.Name.StartsWith("lbl_")).Select(l => l.Text).ToArray();
                    if (labels.Length == 0)
                        return false;
                    asked = labels;
                    return app.Save(f =>
                    {
                        ((TextBox)App.Field(f, "txtValueMappingName")).Text = "access-floor3";
                        f.Controls["txt_vlan_id"].Text = "130";
                    })(d);
                });
                app.Click("btnValueMappingNew");
                Assert.AreEqual(new[] { "hostname", "vlan_id", "vlan_name", "mgmt_ip" }, asked);
                app.WaitFor(() => app.Grid("DGVValueMapping").Rows.Count == 3, "new mapping");
                Assert.AreEqual("130", Value(app, "access-floor3", "vlan_id"));
                StringAssert.Contains("Result code: 201", app.Messages.Single());
            }
        }
    }
}
