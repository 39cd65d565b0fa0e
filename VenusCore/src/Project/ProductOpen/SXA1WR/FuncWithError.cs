/*
 * Pairs a converter with a check on its output and an error message, and runs them to produce an
 * Either. New builds the holder from its three parts, and ToEither runs it on one input. A passing
 * result comes back as Right, and any failure comes back as Left holding an Exception whose
 * message is ErrorMessage.
 */
using System;
using Haskellable.Code.Monads.Either;

namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class FuncWithError<Tin, Tout> : IFuncWithError<Tin, Tout>
    {
        #region IFuncWithError<Tin,Tout> メンバ

        public string ErrorMessage { get; set; }

        public System.Func<Tout, bool> Predicate { get; set; }

        public IConvertTo<Tin, Tout> Converter { get; set; }

        #endregion
    }

    public static class FuncWithError
    {
        public static IFuncWithError<Tin, Tout> New<Tin, Tout>(IConvertTo<Tin, Tout> converter, string message, Func<Tout, bool> predicate)
        {
            return new FuncWithError<Tin, Tout>()
            {
                Converter = converter,
                ErrorMessage = message,
                Predicate = predicate
            };
        }

        /// <summary>
        /// Both the conversion and the Predicate call sit inside the try, so a throw from either,
        /// or a null Converter or Predicate, becomes a Left. When the predicate returns false, the
        /// Left exception has no inner exception. When something throws, the thrown exception is
        /// kept as the InnerException.
        /// </summary>
        public static IEither<Exception, Tout> ToEither<Tin, Tout>(this IFuncWithError<Tin, Tout> self, Tin input)
        {
            try
            {
                var result = self.Converter.Func(input);
                if (!self.Predicate(result))
                {
                    var e = new Exception(self.ErrorMessage);
                    return e.ToLeft<Exception, Tout>();
                }
                return result.ToRight<Exception, Tout>();
            }
            catch (Exception o)
            {
                return (new Exception(self.ErrorMessage, o)).ToLeft<Exception, Tout>();
            }
        }
    }
}
