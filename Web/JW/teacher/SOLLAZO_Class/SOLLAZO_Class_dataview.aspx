<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_SOLLAZO_Class_dataview" %>
