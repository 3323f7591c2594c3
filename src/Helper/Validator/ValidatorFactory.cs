/*
 * Keeps one validator per entity type, keyed by the type argument; the constructor registers the
 * personal time and break validators.
 */
using System;
using System.Collections.Generic;
using ZeiterfassungSDK.Entitys;

namespace ZeiterfassungSDK.Helper.Validator
{
    public class ValidatorFactory
    {
        private readonly Dictionary<Type, object> Validators = new();
        public ValidatorFactory()
        {
            this.RegisterValidator(new PersonalzeitValidator());
            this.RegisterValidator(new UnterbrechungValidator());
        }
        public void RegisterValidator<T>(IValidator<T> validator)
        {
            // Registering a second validator for the same type replaces the first one.
            this.Validators[typeof(T)] = validator;
        }
        public IValidator<T> CreateValidator<T>()
        {
            if (this.Validators.TryGetValue(typeof(T), out var validator))
            {
                return (IValidator<T>)validator;
            }
            // A type with no registered validator raises an ArgumentException instead of returning
            // null.
            throw new ArgumentException(string.Format("Validator not implemented for type {0}", typeof(T)));
        }
    }
}
