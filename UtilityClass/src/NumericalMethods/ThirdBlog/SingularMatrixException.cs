using System;

namespace NumericalMethods.ThirdBlog
{
    /// <summary>
    /// Exception thrown when a routine encounters a singular matrix.
    /// </summary>
    public class SingularMatrixException : ArithmeticException
    {
        /// <summary>
        /// Construct a SingularMatrixException with an appropriate Exception message.
        /// </summary>
        public SingularMatrixException() : base("Invalid operation on a singular matrix.") { }
    }
}
