/*
 * Exception type that adds no members or message to System.Exception.
 */
namespace Providers.File.PelviRen.impl
{
  internal class NoELUResultException : System.Exception
  {
  }
}
