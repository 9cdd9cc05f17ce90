/*
 * Runs a personal directory search dialog. Init wires the view's controls to handlers, and a
 * Return key in the search box runs a search whose items fill the grid. A private list is kept
 * parallel to the grid rows so that a row index finds its directory item for edit, export and
 * removal. Import reads a chosen file through a second directory handler, saves its entries into
 * the active directory and reloads the grid with an empty query. The search-enabled flag and the
 * storage path live on the factory singleton, and a changed path reinitializes it and reopens the
 * dialog.
 */
namespace EldaNix.Operator.PersonalDirectory.Presenters
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.Diagnostics;
   using System.IO;
   using System.Linq;
   using System.Windows.Forms;

   using Dialogs;

   using EldaNix.Operator.Interfaces.Enums;
   using EldaNix.Operator.UnifiedDirectory;
   using EldaNix.Operator.UnifiedDirectory.PersonalDirectory;
   using EldaNix.Operator.UnifiedDirectory.Presenters;
   using EldaNix.Operator.UnifiedDirectory.ResourceManagement;
   using EldaNix.Windows.Forms.Dialogs;

   using Views;

   public class SearchDialogPresenter : IUnifiedDirectoryDialogPresenter
   {
      /// <summary>
      /// Extensions are stored without the dot; the validation and the file dialog filters add it
      /// where needed.
      /// </summary>
      const string PD_FILE_EXTENSION = "pdx";
      const string PD_4059IP_FILE_EXTENSION = "dat";

      private readonly IPersonalDirectoryHandler _directoryHandler;

      private readonly IPersonalDirectoryProposalHandler _proposalHandler;

      /// <summary>
      /// Item i belongs to grid row i. Every method that adds, clears or removes rows changes this
      /// list in the same step, because export, edit and removal look items up by row index.
      /// </summary>
      private readonly List<IUnifiedDirectoryResultItem> _currentResultData = new List<IUnifiedDirectoryResultItem>();

      private readonly IResourceManager _resourceManager;

      private readonly ISearchableDirectory _searchableDirectory;

      private readonly ISearchDialogView _view;


      /// <summary>
      /// Passes a null resource manager, so the other constructor falls back to the built-in
      /// translations.
      /// </summary>
      public SearchDialogPresenter(
         ISearchableDirectory searchableDirectory,
         IPersonalDirectoryHandler directoryHandler,
         IPersonalDirectoryProposalHandler proposalHandler,
         ISearchDialogView view)
         : this(searchableDirectory, directoryHandler, proposalHandler, view, null)
      {
      }

      /// <summary>
      /// A null view is replaced by a new SearchDialog. A null resource manager is replaced by a
      /// wrapper over the AddSearchDialog translation resources.
      /// </summary>
      public SearchDialogPresenter(
         ISearchableDirectory searchableDirectory,
         IPersonalDirectoryHandler directoryHandler,
         IPersonalDirectoryProposalHandler proposalHandler,
         ISearchDialogView view,
         IResourceManager resourceManager)
      {
         _searchableDirectory = searchableDirectory;
         _directoryHandler = directoryHandler;
         _proposalHandler = proposalHandler;
         _view = view ?? new SearchDialog();
         _resourceManager = resourceManager ?? new ResourceManagerWrapper(new ComponentResourceManager(typeof(Translations.Dialogs.AddSearchDialog)));

      }

      /// <summary>
      /// Attaches every control handler and then fills in the translated texts.
      /// </summary>
      public void Init()
      {
         _view.SearchBox.KeyUp += (sender, e) => HandleSearchboxKeyPress(e);
         _view.RemoveButton.Click += (sender, e) => RemoveCheckedRows();
         _view.AddNewButton.Click += AddNewButtonClicked;
         _view.CellDoubleClicked += GridCellDoubleClicked;
         _view.CloseButton.Click += (sender, e) => _view.Close();
         _view.ImportButton.Click += ImportButtonClicked;
         _view.ExportButton.Click += ExportButtonClicked;
         _view.SetPathButton.Click += SetPathButtonClicked;
         _view.SearchEnabledCheckBox.CheckedChanged += SearchEnabledChanged;

         Translate();
      }

      /// <summary>
      /// Writes both the stored user setting and the live search handler, so the saved preference
      /// and the current behaviour agree.
      /// </summary>
      private void SearchEnabledChanged(object sender, EventArgs e)
      {
         PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled = _view.SearchEnabledCheckBox.Checked;
         PersonalDirectoryFactory.Instance.SearchHandler.SearchEnabled = _view.SearchEnabledCheckBox.Checked;
      }

      public void Show()
      {
         // Setting Checked raises CheckedChanged only when the value changes, and then the same
         // value is written back to the settings.
         _view.SearchEnabledCheckBox.Checked = PersonalDirectoryFactory.Instance.UserSettings.SearchEnabled;
         _view.Show();
      }

      public void Clear()
      {
      }

      /// <summary>
      /// This presenter starts no call and reports false.
      /// </summary>
      public bool MakeCallSelected()
      {
         return false;
      }

      public bool SendMessageSelected(bool selectTemplate)
      {
         return false;
      }

      public void ShowCalendar()
      {
      }

      /// <summary>
      /// Each text comes from a fixed resource key, so a renamed key shows whatever the resource
      /// manager returns for a missing entry.
      /// </summary>
      public void Translate()
      {
         _view.Caption = _resourceManager.GetString("PersonalDirectorySearchDialog.Caption");

         _view.SearchBoxWatermarkText = _resourceManager.GetString("Search.Watermark.Text");

         _view.AddNewButtonText = _resourceManager.GetString("Button.Add");
         _view.CloseButtonText = _resourceManager.GetString("Button.Close");
         _view.RemoveSelectedButtonText = _resourceManager.GetString("Button.DeleteSelected");
         _view.ImportButtonText = _resourceManager.GetString("Button.Import");
         _view.ExportButtonText = _resourceManager.GetString("Button.Export");
         _view.SearchEnabledCheckBoxText = _resourceManager.GetString("Checkbox.SearchEnabled");
         _view.SetPathButtonText = _resourceManager.GetString("Button.SetPath");
         _view.ColumnFirstNameHeader = _resourceManager.GetString("FirstName");
         _view.ColumnLastNameHeader = _resourceManager.GetString("LastName");
         _view.ColumnPhoneNumberHeader = _resourceManager.GetString("PhoneNumber");
         _view.ColumnNotesHeader = _resourceManager.GetString("Notes");
      }

      public Control View => _view.View;

      private void AddNewButtonClicked(object sender, EventArgs e)
      {
         // A null result means nothing was added, and the grid stays as it was. Otherwise the grid
         // is reduced to the new entry.
         var item = _proposalHandler.AddEntry(null);

         if (item != null)
         {
            DisplayNewEntry(item);
         }
      }

      /// <summary>
      /// For example, "book.PDX" passes because the extension check ignores case, while "book.txt"
      /// or a file that does not exist fails. The catch turns a path that GetExtension or
      /// File.Exists rejects into false.
      /// </summary>
      private bool ValidateImportFile(string fileName)
      {
         try
         {
            var ext = Path.GetExtension(fileName);

            return
                 !string.IsNullOrEmpty(fileName)
                 && !string.IsNullOrEmpty(ext)
                 && File.Exists(fileName)
                 && (ext.Equals("." + PD_FILE_EXTENSION, StringComparison.CurrentCultureIgnoreCase)
                     || ext.Equals("." + PD_4059IP_FILE_EXTENSION, StringComparison.CurrentCultureIgnoreCase));
         }
         catch
         {
            return false;
         }
      }

      private void ImportButtonClicked(object sender, EventArgs e)
      {
         using (var fileDialog = SetupOpenFileDialog(_resourceManager.GetString("ImportDialog.Title")))
         {
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {

               // An invalid file ends the import with no message to the user.
               if (!ValidateImportFile(fileDialog.FileName))
               {
                  return;
               }

               try
               {
                  // The grid and the list are cleared before reading. If the import then throws,
                  // the dialog shows an empty grid.
                  _currentResultData.Clear();
                  _view.DataRows.Clear();

                  // A separate handler opened on the chosen file reads its entries, and Init runs
                  // before GetAllEntries.
                  var importer = new PersonalDirectoryHandler(fileDialog.FileName);
                  importer.Init();

                  var entries = importer.GetAllEntries();
                  if (entries != null &&
                      entries.Any())
                  {
                     Trace.WriteLine("Importing " + entries.Count().ToString() + " entries...");

                     _directoryHandler.SaveEntries(entries.ToList(), true);

                     // An empty query text reloads the grid from the directory after the save.
                     var result = _searchableDirectory.Search(new UnifiedDirectorySearchQuery(string.Empty));
                     ApplyResult(result);
                  }
               }
               catch (Exception ex)
               {
                  MsgBox.Show(ex.ToString(), "Error during import!");
               }
            }
         }
      }

      private void ExportButtonClicked(object sender, EventArgs e)
      {
         using (var fileDialog = SetupSaveFileDialog(_resourceManager.GetString("ExportDialog.Title")))
         {
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
               try
               {
                  var exporter = new PersonalDirectoryHandler(fileDialog.FileName);
                  exporter.Init();

                  // Column 0 holds the check box. The checked row indices are sorted highest
                  // first.
                  var selected =
                     _view
                        .DataRows
                        .Cast<DataGridViewRow>()
                        .Select(row => new { row, chked = (bool)row.Cells[0].Value })
                        .Where(a => a.chked)
                        .OrderByDescending(a => a.row.Index)
                        .Select(a => a.row.Index)
                        .ToArray();

                  // With nothing checked, every entry in the directory is exported, not only the
                  // rows shown in the grid.
                  if (selected.Length == 0)
                  {
                     exporter.SaveEntries(_directoryHandler.GetAllEntries().ToList(), false);
                  }
                  else
                  {
                     // Because the indices are sorted descending, entries are written in reverse
                     // grid order.
                     exporter.SaveEntries(selected.Select(x => _currentResultData[x]).ToList(), false);
                  }
               }
               catch (Exception ex)
               {
                  MsgBox.Show(ex.ToString(), "Error during export!");
               }
            }
         }
      }

      private void SetPathButtonClicked(object sender, EventArgs e)
      {
         // Top-most is turned off so the folder browser can appear above the dialog.
         _view.IsTopMost = false;
         var reopen = false;

         using (var dialog = new FolderBrowserDialog
         {
            SelectedPath = PersonalDirectoryFactory.Instance.UserSettings.Path
         })
         {
            if (dialog.ShowDialog() == DialogResult.OK)
            {
               // Reopening happens only when the path really changed, but the factory is
               // reinitialized on every OK.
               reopen = dialog.SelectedPath != PersonalDirectoryFactory.Instance.UserSettings.Path;
               PersonalDirectoryFactory.Instance.UserSettings.Path = dialog.SelectedPath;
               PersonalDirectoryFactory.Instance.Init();
            }
         }

         if (reopen)
         {
            // The dialog is reopened through the factory's presenter, so it shows data from the
            // new path.
            _view.Close();
            PersonalDirectoryFactory.Instance.SearchDialogPresenter.Show();
         }
         else
         {
            // On cancel or an unchanged path, the dialog is made top-most again and brought to the
            // front.
            _view.IsTopMost = true;
            _view.View.BringToFront();
         }
      }

      private OpenFileDialog SetupOpenFileDialog(string title)
      {
         // CheckFileExists is false, so a missing file gets past the dialog and is rejected by
         // ValidateImportFile. Both extensions are offered.
         return new OpenFileDialog
         {
            AutoUpgradeEnabled = true,
            CheckFileExists = false,
            CheckPathExists = true,
            DefaultExt = PD_FILE_EXTENSION,
            Filter = $"Directory files (*.{PD_FILE_EXTENSION};*.{PD_4059IP_FILE_EXTENSION})|*.{PD_FILE_EXTENSION};*.{PD_4059IP_FILE_EXTENSION}",
            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            Multiselect = false,
            ShowHelp = false,
            Title = title
         };
      }

      private SaveFileDialog SetupSaveFileDialog(string title)
      {
         // Only the pdx format is offered for export. DefaultExt appends it when the user types a
         // name without an extension.
         return new SaveFileDialog
         {
            AutoUpgradeEnabled = true,
            CheckFileExists = false,
            CheckPathExists = true,
            DefaultExt = PD_FILE_EXTENSION,
            Filter = $"Directory files (*.{PD_FILE_EXTENSION})|*.{PD_FILE_EXTENSION}",
            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            ShowHelp = false,
            Title = title
         };
      }

      private void GridCellDoubleClicked(object sender, DataGridViewCellEventArgs e)
      {
         // A RowIndex of -1 is a header click. The upper bound stops a lookup past the end of the
         // parallel list.
         if (e.RowIndex > -1 && e.RowIndex < _currentResultData.Count)
         {
            var entry = _currentResultData[e.RowIndex];

            // A non-null result replaces the grid with the edited entry alone.
            var item = _proposalHandler.EditEntry(entry);

            if (item != null)
            {
               DisplayNewEntry(item);
            }
         }
      }

      /// <summary>
      /// Replaces the grid with one row whose columns are the check box (unchecked), first name,
      /// last name, phone number and notes. A missing searchable or notes value becomes an empty
      /// string.
      /// </summary>
      private void DisplayNewEntry(IUnifiedDirectoryResultItem entry)
      {
         _currentResultData.Clear();
         _view.DataRows.Clear();

         _currentResultData.Add(entry);
         _view.DataRows.Add(new object[]
                              {
                                 false,
                                 entry.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.FirstName)?.Result?.Data ?? string.Empty,
                                 entry.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.LastName)?.Result?.Data ?? string.Empty,
                                 entry.Searchables.FirstOrDefault(x => x.SearchType == WellKnownSearchType.PhoneNumber)?.Result?.Data ?? string.Empty,
                                 entry.Notes ?? string.Empty
                              });
      }


      public void HandleSearchboxKeyPress(KeyEventArgs keyEvent)
      {
         // Only Return starts a search. Marking the key Handled stops further processing of that
         // key.
         if (keyEvent.KeyCode == Keys.Return)
         {
            keyEvent.Handled = true;
            var result = _searchableDirectory.Search(new UnifiedDirectorySearchQuery(_view.SearchBoxText));

            ApplyResult(result);
         }
      }

      /// <summary>
      /// Rebuilds both the grid and the parallel list from one pass over the result, using the same
      /// column layout as DisplayNewEntry.
      /// </summary>
      private void ApplyResult(IEnumerable<IUnifiedDirectoryResultItem> result)
      {
         _view.DataRows.Clear();
         _currentResultData.Clear();

         foreach (var item in result)
         {
            _currentResultData.Add(item);
            _view.DataRows.Add(new object[]
                                 {
                                    false,
                                    item.Searchables.FirstOrDefault(x =>x.SearchType == WellKnownSearchType.FirstName)?.Result?.Data ?? string.Empty,
                                    item.Searchables.FirstOrDefault(x =>x.SearchType == WellKnownSearchType.LastName)?.Result?.Data ?? string.Empty,
                                    item.Searchables.FirstOrDefault(x =>x.SearchType == WellKnownSearchType.PhoneNumber)?.Result?.Data ?? string.Empty,
                                    item.Notes ?? string.Empty
                                 });
         }
      }

      private void RemoveCheckedRows()
      {
         // The checked indices are sorted highest first so that the removal loop below removes
         // rows safely.
         var selected =
            _view
               .DataRows
               .Cast<DataGridViewRow>()
               .Select(row => new { row, chked = (bool)row.Cells[0].Value })
               .Where(a => a.chked)
               .OrderByDescending(a => a.row.Index)
               .Select(a => a.row.Index)
               .ToArray();

         try
         {
            // All checked items are removed in one call. If it throws, the message is shown and
            // the rows are still removed from the grid.
            _directoryHandler.RemoveEntry(selected.Select(index => _currentResultData[index]).ToArray());
         }
         catch (Exception ex)
         {
            MsgBox.Show(ex.Message, "Error during save!");
         }
         // Descending order keeps the pending indices valid. For checked rows 1 and 3, row 3 is
         // removed first and row 1 stays at index 1. Removing row 1 first would shift the old row
         // 4 into index 3 and delete it instead.
         foreach (var index in selected)
         {
            _view.DataRows.RemoveAt(index);
            _currentResultData.RemoveAt(index);
         }
      }
   }
}
