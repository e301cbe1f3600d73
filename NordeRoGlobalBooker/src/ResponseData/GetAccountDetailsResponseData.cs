/*
 * Returns an account's details together with its cost centre and fixed-run name and identifier
 * lists.
 */
using NordeRo.GlobalBooker.Models;
using System.Collections.Generic;

namespace NordeRo.GlobalBooker.ResponseData
{
    public class GetAccountDetailsResponseData
    {
        public AccountDetails Account { get; set; }

        public List<NameIdentifierPair> CostCentres { get; set; }

        public List<NameIdentifierPair> FixedRuns { get; set; }
    }
}
