using System.Collections.Generic;

namespace WeR.Infrastructure.Interfaces.Panel
{
    /// <summary>
    /// A batch that sends its panels the command its file name names, with the command's arguments.
    /// </summary>
    public interface IPanelBatchFileDataCommand : IBasePanelBatchFileData
    {
        List<IPanelBatchFileDataAttribute> Attributes { get; set; }
    }
}
