/*
 * Declares a handler signature taking a sender and an EventArgumentForExcelImport.
 */
namespace PartMaster
{
    public delegate void EventHandlerForExcelImport(object sender, EventArgumentForExcelImport Earg);

}
