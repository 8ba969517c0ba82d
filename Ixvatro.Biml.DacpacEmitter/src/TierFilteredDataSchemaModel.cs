/*
 * Presents a DataSchemaModel as a root item that carries a tier number, passing almost every
 * property and query straight to the wrapped model. The tier starts at 0 and, once the symbol
 * table has been created, every change to it is copied into that table so lookups filter by the
 * current tier. DefinedAstNodes instead builds a new filtered collection on each call, which holds
 * the tier at the time of the call. The static ResolveFriendlyTypeName simply calls
 * DataSchemaModel's version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ixvatro.Flow.FlowFramework.Model;
using Ixvatro.Flow.FlowFramework.Utility;

namespace Ixvatro.Biml.DacpacEmitter.Model {
 public class TierFilteredDataSchemaModel : MarshalByRefObject, ITierFilteredRootItem
  {

      #region ctor
      /// <summary>
      /// The root item is converted with an "as" cast, so anything other than a DataSchemaModel
      /// leaves the wrapped model null, and every member that delegates to it will then throw a
      /// NullReferenceException.
      /// </summary>
      public TierFilteredDataSchemaModel(IRootItem rootItem)
      {
          InitializeAstNode(rootItem);
      }
      #endregion

      #region private variables

      DataSchemaModel _dataSchemaModel;
      /// <summary>
      /// Tier 0 is used until a caller sets Tier.
      /// </summary>
      int _tier = 0;
      TierFilteredSymbolTable _symbolTable;
      #endregion

      #region private methods

      private void InitializeAstNode(IRootItem rootItem)
      {
          _dataSchemaModel = rootItem as Ixvatro.Biml.DacpacEmitter.Model.DataSchemaModel;
      }
      #endregion

      #region ITier implementation

      public IRootItem RootItem
      {
          get
          {
              return _dataSchemaModel;
          }
      }

      public TierFilteredSymbolTable SymbolTable
      {
          get
          {
              // The table is built on first access, wrapping the model's own symbol table and
              // starting at whatever tier is current at that moment.
              if (_symbolTable == null)
              {
                  _symbolTable = new TierFilteredSymbolTable(_dataSchemaModel.SymbolTable)
                                      {
                                          Tier = this.Tier
                                      };
              }
              return _symbolTable;
          }
      }

      public int Tier
      {
          get
          {
              return _tier;
          }
          set
          {
              // The table is updated only when it already exists, because a table built later
              // takes the current tier from the initializer above.
              if (_tier != value)
              {
                  _tier = value;
                  // If Tier is set before SymbolTable is first read, no table exists yet and this
                  // step is skipped.
                  if (_symbolTable != null)
                  {
                      _symbolTable.Tier = _tier;
                  }
              }
          }
      }

      public string DspName
      {
          get { return _dataSchemaModel.DspName; }
      }

      public decimal FileFormatVersion
      {
          get { return _dataSchemaModel.FileFormatVersion; }
      }

      public decimal SchemaVersion
      {
          get { return _dataSchemaModel.SchemaVersion; }
      }

      public ushort CollationLcid
      {
          get { return _dataSchemaModel.CollationLcid; }
      }

      public bool CollationCaseSensitive
      {
          get { return _dataSchemaModel.CollationCaseSensitive; }
      }

      public ModelType Model
      {
          get { return _dataSchemaModel.Model; }
      }

      public HeaderType Header
      {
          get { return _dataSchemaModel.Header; }
      }

      public Dictionary<string, object> ObjectTag
      {
          get { return _dataSchemaModel.ObjectTag; }
      }

      /// <summary>
      /// Each call returns a new collection holding the tier current at the time of the call; this
      /// class keeps no reference to it, so a later Tier change does not reach it.
      /// </summary>
      public TierFilteredVulcanCollection<IFrameworkItem> DefinedAstNodes()
      {
          return new TierFilteredVulcanCollection<IFrameworkItem>(_dataSchemaModel.DefinedAstNodes()) { Tier = this.Tier };
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public string GetSchemaLocalName()
      {
          return _dataSchemaModel.GetSchemaLocalName();
      }

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      public IEnumerable<IScopeBoundary> BindingScopeBoundaries()
      {
          return _dataSchemaModel.BindingScopeBoundaries();
      }

      public bool IsRootCollection(object collection)
      {
          return _dataSchemaModel.IsRootCollection(collection);
      }
      public bool IsRootCollectionObject(IFrameworkItem frameworkItem)
      {
          return _dataSchemaModel.IsRootCollectionObject(frameworkItem);
      }
      public string GetRootCollectionName(IFrameworkItem frameworkItem)
      {
          return _dataSchemaModel.GetRootCollectionName(frameworkItem);
      }
      public string GetRootCollectionName(Type type)
      {
          return _dataSchemaModel.GetRootCollectionName(type);
      }
      public string RootItemXsdName
      {
          get
          {
              return _dataSchemaModel.RootItemXsdName;
          }
      }
        #endregion

        #region static methods

        public static string ResolveFriendlyTypeName(string friendlyTypeName)
      {
          return DataSchemaModel.ResolveFriendlyTypeName(friendlyTypeName);
      }

      #endregion
    
  }

}
