using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Documents;

namespace Helper
{
    /// <summary>
    /// Holds a FixedDocument that only subclasses can set. The static CreateDocFromVisual builds
    /// its result without touching this field.
    /// </summary>
    public class PrintHelperBase
    {
        private FixedDocument fd;

        public PrintHelperBase() { }
        public PrintHelperBase(object printObject)
        {
            
        }
        public FixedDocument FixedDocSeq
        {
            get { return fd; }
            protected set { fd = value; }
        }
        /// <summary>
        /// A method to create a FixedDocumentSequence from a visual.
        /// </summary>
        /// <param name="printObject">Input the visual to be printed</param>
        /// <returns>A FixedDocumentSequence that can be used to print a WPF document.</returns>
        public static System.Windows.Documents.FixedDocumentSequence CreateDocFromVisual(object printObject)
        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            System.IO.Packaging.Package container = System.IO.Packaging.Package.Open(memoryStream, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            string documentUriString = "pack://dalsalioTemp.xps";
            // The package is registered under a fixed URI, so it is removed first. Otherwise a
            // second call would make AddPackage throw because the URI is already in the store.
            System.IO.Packaging.PackageStore.RemovePackage(new Uri(documentUriString));
            System.IO.Packaging.PackageStore.AddPackage(new Uri(documentUriString), container);
            System.Windows.Xps.Packaging.XpsDocument xpsDocument = new System.Windows.Xps.Packaging.XpsDocument(container, System.IO.Packaging.CompressionOption.SuperFast, documentUriString);
            System.Windows.Xps.XpsDocumentWriter docWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(xpsDocument);
            System.Windows.Xps.VisualsToXpsDocument visualsToXpsDocument = (System.Windows.Xps.VisualsToXpsDocument)docWriter.CreateVisualsCollator();
            // The argument must be a WPF Visual, or this cast throws InvalidCastException.
            visualsToXpsDocument.WriteAsync((Visual)printObject);
            // EndBatchWrite finishes the collator batch so the sequence read next contains the
            // written visual.
            visualsToXpsDocument.EndBatchWrite();
            // The sequence loads its pages from the package when read, so the document stays open.
            return xpsDocument.GetFixedDocumentSequence();
        }

    }
}
