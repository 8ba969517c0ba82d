namespace Ixvatro.Biml.CoreLowerer { } namespace Ixvatro.Languages.Biml.Table { }
