/*
 * Abstract base for product configurations. Subclasses supply the config file, the print paginator
 * and a string form, and GetBytes encodes that string as UTF-8.
 */
using System.Runtime.Serialization;
using System.Text;
using IxviDor.Main.Models.Configurator.PrintDocument;

namespace IxviDor.Products.Base.Models.Configurator.Config;

[DataContract]
public abstract class ConfigBase
{
    public abstract Models.ConfigFile.ConfigFile CreateConfigFile();
    public abstract DocumentPaginatorBase InvokePrintDocumentPaginator();
    public abstract string Stringify();

    public byte[] GetBytes()
    {
        return Encoding.UTF8.GetBytes(Stringify());
    }
}
