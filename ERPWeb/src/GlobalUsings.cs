// [Audit] (Models.Common) marks actions all over the site, and most controller files don't import
// Models.Common; the alias lets every file of the site find it.
global using Audit = Models.Common.Audit;
// WindowMessage (Models) is the model of the shared _ShowMessage view that the correspondence
// screens return; they name it without importing Models.
global using WindowMessage = Models.WindowMessage;
