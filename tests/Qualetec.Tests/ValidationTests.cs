/*
 * Tests the validation helpers: required attributes on a Guid and an int property, and a validator
 * base whose Validate throws the failing check's exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Qualetec.Validation;
using Xunit;

namespace Qualetec.Tests
{
    public class ValidationTests
    {
        class Sample
        {
            [GuidRequired] public Guid Id { get; set; }
            [IntRequired] public int Count { get; set; }
        }

        class SampleValidator : ValidatorBase<string>
        {
            protected override IEnumerable<IValidation> GetValidations(string obj)
            {
                yield return new ValueNotAllowedNullOrEmptyValidator(obj, "Name");
            }
        }

        [Fact]
        public void RequiredAttributesRefuseEmptyValuesAndPassSetOnes()
        {
            ICollection<ValidationResult> results;
            Assert.False(ValidationHelper.TryValidate(new Sample(), out results));
            // A new Sample has Guid.Empty and zero, so each attribute adds one result.
            Assert.Equal(2, results.Count);
            Assert.True(ValidationHelper.TryValidate(new Sample { Id = Guid.NewGuid(), Count = 3 }, out results));
            // Id stays empty; Assert.Throws matches only the exact type Exception.
            Assert.Throws<Exception>(() => ValidationHelper.EnsureFieldValid(new Sample { Count = 1 }));
        }

        [Fact]
        public void ValidatorThrowsTheFailingValidationsException()
        {
            // A lone space is refused like an empty name.
            var ex = Assert.Throws<ArgumentNullException>(() => new SampleValidator().Validate(" "));
            Assert.Equal("Name", ex.ParamName);
            // Passes by not throwing.
            new SampleValidator().Validate("Bob");
        }
    }
}
