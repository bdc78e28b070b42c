/*
 * Holds an operator's id and name, as GetOperator fills them.
 */
namespace VMSCore.ViewModel
{
    public class Operator
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
