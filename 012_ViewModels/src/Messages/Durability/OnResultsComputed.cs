/*
 * Delivers the outcome of a durability computation as an MvvmLight message: the computation type,
 * one result view model per load, a synthesis view model and the error texts.
 */
using Common.Enums;
using System;
using System.Collections.Generic;
using ViewModels.ViewModels.Durability.Results.Data;

namespace ViewModels.Messages.Durability {
  public class OnResultsComputed : GalaSoft.MvvmLight.Messaging.MessageBase {

    public ResultsComputationType ResultsComputationType { get; }

    public List<LoadResultViewModel> LoadResults { get; }

    public LoadResultViewModel LoadSynthesis { get; }

    public List<String> Errors { get; }

    public OnResultsComputed(ResultsComputationType ResultsComputationType, List<LoadResultViewModel> LoadResults, LoadResultViewModel LoadSynthesis, List<string> errors) {
      // The parameters share the property names, so this. is needed to assign the properties
      // instead of the parameters.
      this.ResultsComputationType = ResultsComputationType;
      this.LoadResults = LoadResults;
      this.LoadSynthesis = LoadSynthesis;
      Errors = errors;
    }

    public override string ToString() {
      return ResultsComputationType.ToString();
    }
  }
}
