/*
 * Application-specific exception with no members beyond those of Exception.
 */
using System;

namespace PririLio
{
    public class ExcepcionAplicacion : Exception
    {
    }
}
